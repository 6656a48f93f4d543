/*
 * Lets callers show, hide, reset and query a progress indicator.
 */
namespace _brarivan.gui.util
{
    using System;

    public interface ProgressHandler
    {
        void toggleProgress(Boolean showProgress);
        void resetProgress();

        System.Boolean ProgressState { get; set; }
    }
}
