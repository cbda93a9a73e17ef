// Stand-in for the Rg.Plugins.Popup package: where a popup's animation moves it from or to.
namespace Rg.Plugins.Popup.Enums
{
    public enum MoveAnimationOptions
    {
        None,
        Center,
        Left,
        Right,
        Top,
        Bottom
    }
}
