/*
 * Provides the Activity members the app code calls as empty bodies. Lifecycle callbacks and
 * navigation do nothing, setters discard their values, and getters and findViewById return null,
 * so subclasses override only what they use.
 */
using System;

using android.content;
using android.content.res;
using android.os;
using android.util;
using android.view;


namespace android.app
{
    public abstract class Activity : android.view.ContextThemeWrapper
    {
        /// <summary>
        /// Same value as Android's Activity.RESULT_OK.
        /// </summary>
        public const int RESULT_OK = -1;

        protected internal virtual new void onCreate(android.os.Bundle savedInstanceState)
        {
        }

        protected internal virtual void onResume()
        {
        }

        protected internal virtual void onPause()
        {
        }

        protected internal virtual void onDestroy()
        {
        }

        public virtual void startActivity(android.content.Intent intent)
        {
        }

        public virtual android.content.Intent Intent
        {
            get
            {
                return null;
            }
        }

        public virtual int TitleRes
        {
            set
            {
            }
        }

        public virtual string Title
        {
            set
            {
            }
        }

        public virtual void overridePendingTransition(int enterAnim, int exitAnim)
        {
        }

        public virtual void onActivityResult(int requestCode, int resultCode, android.content.Intent data)
        {
        }

        public virtual void finish()
        {
        }

        /// <summary>
        /// Result and setResult are not virtual and discard their arguments, so subclasses cannot
        /// change what they do.
        /// </summary>
        public int Result
        {
            set
            {
            }
        }

        public void setResult(int resultCode, android.content.Intent data)
        {
        }

        public virtual void onSaveInstanceState(android.os.Bundle outState)
        {
        }

        public virtual android.content.ComponentName ComponentName
        {
            get
            {
                return null;
            }
        }

        public virtual android.view.WindowManager WindowManager
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Callers get null for every id unless a subclass overrides this.
        /// </summary>
        public virtual View findViewById(Int32 resourceID)
        {
            return null;
        }
    }
}
