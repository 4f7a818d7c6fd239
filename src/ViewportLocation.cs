/*
 * Screen areas a viewport can cover: the full screen, one half or one quarter.
 */
namespace Puzzlez
{
    public enum ViewportLocation
    {
        FullScreen,
        TopHalf,
        BottomHalf,
        LeftHalf,
        RightHalf,
        TopLeftQuarter,
        TopRightQuarter,
        BottomLeftQuarter,
        BottomRightQuarter

    }
}
