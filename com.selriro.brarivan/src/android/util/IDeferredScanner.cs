/*
 * Camera scanner contract: either one async scan that returns an IScanResult, or a continuous scan
 * that passes each result to a handler. An async camera-access check, overlay texts, a
 * custom-overlay switch, autofocus and the torch are also exposed.
 */
namespace android.util
{
    using System;
    using System.Threading.Tasks;

    public interface IDeferredScanner
    {
        Task<IScanResult> ScanWithCaptureEngine();

        void ScanContinuouslyWithCaptureEngine(Action<IScanResult> scanHandler);

        Task<bool> isCameraAccess();

        string FlashButtonText { get; set; }

        string CancelButtonText { get; set; }

        string TopText { get; set; }

        string BottomText { get; set; }

        Boolean UseCustomOverlay { get; set; }

        void AutoFocus();

        void Torch(bool on);
    }

    public interface IScanResult
    {
        String Text { get; set; }
    }
}
