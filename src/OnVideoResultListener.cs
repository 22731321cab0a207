/// <summary>
/// Reports how a Dgad video ended to the DgAdHelper.
/// </summary>
public class OnVideoResultListener : DgadUnity.IVideoResultListener
{
    public void onVideoCompleted() { DgAdHelper.Instance.Done(); }
    public void onVideoFailed() { DgAdHelper.Instance.Failed(); }
    public void onVideoCancelled() { DgAdHelper.Instance.CancelledByUser(); }
}
