/*
 * Handlers a caller supplies to learn whether the exit dialog was confirmed or cancelled.
 */
namespace VivoSdk.Union
{
    public interface IVivoExitCallback
    {
        void onExitConfirm();
        void onExitCancel();
    }
    
}
