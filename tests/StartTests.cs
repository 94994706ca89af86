/*
 * The splash fader is fully opaque after 1 s, and preview is loaded by 2.5 s.
 */
using UnityEngine;
using Xunit;

public class StartTests : Host
{
	[Fact]
	public void SplashFadesTheLogoThenLoadsPreview()
	{
		Engine.Load("splash");
		ScreenFader fader = Object.FindObjectOfType<ScreenFader>();
		Engine.Run(1);
		Assert.Equal(1f, fader.GetComponent<UnityEngine.UI.Image>().color.a, 2);
		Engine.Run(1.5f);
		Assert.Equal("preview", Application.loadedLevelName);
	}
}
