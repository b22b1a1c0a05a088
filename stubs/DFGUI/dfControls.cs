// Stand-in for the DF-GUI user-interface package: controls that keep their state, tweens that
// are marked as playing, and the host's click on a control (StandIn.Click). Not the package itself.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class dfControl : MonoBehaviour
{
	public bool IsVisible = true;
	public bool IsEnabled = true;
	public int ZOrder;
}

public class dfButton : dfControl { }
public class dfPanel : dfControl { }
public class dfLabel : dfControl { }
public class dfTextureSprite : dfControl
{
	public Texture Texture;
}

public class dfMouseEventArgs { }

public class dfTweenVector3 : MonoBehaviour
{
	public bool IsPlaying;
	public void Play() { IsPlaying = true; }
}

public class dfTweenGroup : MonoBehaviour
{
	public List<dfTweenVector3> Tweens = new List<dfTweenVector3>();
}

namespace UnityEngine
{
	public static partial class StandIn
	{
		/// <summary>Clicks a visible, enabled control: OnClick on every behaviour of its own GameObject.</summary>
		public static void Click(dfControl control)
		{
			if (!control.IsVisible || !control.IsEnabled) return;
			dfMouseEventArgs args = new dfMouseEventArgs();
			foreach (MonoBehaviour b in control.gameObject.components.OfType<MonoBehaviour>().ToList())
				Call(b, "OnClick", control, args);
		}
	}
}
