/*
 * Defines enums for animation triggers, playback direction, and whether an object is enabled
 * before playing or disabled afterwards.
 */
using UnityEngine;

namespace AnimationOrTween
{
	public enum Trigger
	{
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}

	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	public enum EnableCondition
	{
		IgnoreDisabledState = 2,

		DoNothing = 0,

		EnableThenPlay = 1,
	}

	public enum DisableCondition
	{
		/// <summary>
		/// DisableAfterReverse is -1 and DisableAfterForward is 1, matching the signs of Reverse
		/// and Forward in Direction.
		/// </summary>
		DisableAfterReverse = -1,

		DoNotDisable,

		DisableAfterForward,
	}
}
