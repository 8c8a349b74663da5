// Stand-in for the sibling RecorderUI library's HUD positioning context (handed to HUD windows; no member is called).
namespace RecorderUI.Hud
{
	public interface IHudPositioningContext
	{
	}
}
