/*
 * Inert dialog API in which every Builder setter ignores its arguments and returns the same
 * builder for chaining. create builds an empty AlertDialog, and show does nothing.
 */
using System;

namespace android.app
{
    public class AlertDialog
    {
        public class Builder
        {
            public Builder(Activity currentActivity)
            {
            }

            public virtual AlertDialog.Builder setMessage(String msg)
            {
                return this;
            }

            public virtual AlertDialog.Builder setTitle(String @string)
            {
                return this;
            }

            public virtual AlertDialog.Builder setNeutralButton(String @string, AlertDialog.OnClickListener onClickListener)
            {
                return this;
            }

            /// <summary>
            /// Returns a new AlertDialog on each call; no title, message or button set earlier is
            /// carried into it.
            /// </summary>
            public virtual AlertDialog create()
            {
                return new AlertDialog();
            }
        }

        public virtual void show()
        {
        }
        /// <summary>
        /// Callback that subclasses implement to receive the dialog interface and the integer which
        /// argument.
        /// </summary>
        public abstract class OnClickListener
        {
            public abstract void onClick(android.content.DialogInterface dialog, int which);
        }
    }
}
