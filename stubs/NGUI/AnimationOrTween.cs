// Part of the small working replacement for NGUI 2.x: the shared enums of tweens and animations.
namespace AnimationOrTween
{
	public enum Trigger { OnClick, OnHover, OnPress, OnHoverTrue, OnHoverFalse, OnPressTrue, OnPressFalse, OnActivate, OnActivateTrue, OnActivateFalse, OnDoubleClick, OnSelect }
	public enum Direction { Reverse = -1, Toggle = 0, Forward = 1 }
}
