// Stand-in for the Dgad video ad SDK: no server; a video asked for is ready on a later frame, a shown one completes on a later frame.
using UnityEngine;
namespace DgadUnity
{
    public interface IVideoResultListener
    {
        void onVideoCompleted();
        void onVideoFailed();
        void onVideoCancelled();
    }
    public static class Dgad
    {
        static IVideoResultListener listener;
        static bool ready;
        public static void setOnVideoResultListener(IVideoResultListener videoResultListener) { listener = videoResultListener; }
        public static void initVideo() { Engine.Later(() => ready = true); }
        public static void setTest(bool test) { }
        public static bool isReadyVideoToShow() { return ready; }
        public static void showVideo()
        {
            if (ready)
            {
                ready = false;
                Engine.Later(() => listener.onVideoCompleted());
            }
            else
                listener.onVideoFailed();
        }
    }
}
