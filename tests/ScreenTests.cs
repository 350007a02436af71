using Tests;
using Xunit;

// The title's touches as the framework dispatches them: a touch on a command selects and confirms it, a touch
// on the soft-key bar presses that soft key, and a touch on the hidden menu only brings it back.
public class ScreenTests
{
	static Device Title()
	{
		Device d = new Device();
		Assert.True(d.WaitFor("スタート"), d.Screen());
		return d;
	}

	static Device.ScreenText Find(Device d, string text)
	{
		return d.Texts().Find(t => t.Text == text);
	}

	[Fact]
	public void TouchingAMenuButtonRunsItAndTouchingASoftKeyPressesIt()
	{
		Device d = Title();
		Device.ScreenText data = Find(d, "ﾃﾞｰﾀ移行");
		d.Touch(data.X + 10, data.Y + 4);
		Assert.True(d.WaitFor("ゲームデータの移行方法", 5), d.Screen());

		Device.ScreenText back = Find(d, "戻る");
		d.Touch(back.X + 4, back.Y + 4);
		Assert.True(d.WaitFor("スタート", 5), d.Screen());
		Assert.False(d.Shows("ゲームデータの移行方法"));
	}

	[Fact]
	public void ATouchOnTheHiddenMenuOnlyBringsItBack()
	{
		Device d = Title();
		Device.ScreenText start = Find(d, "スタート");
		d.Frames(240);
		Assert.False(d.Shows("スタート"), d.Screen());

		d.Touch(start.X + 10, start.Y + 4);
		Assert.True(d.Shows("スタート"), d.Screen());
		Assert.False(d.Shows("主人公を選んでください"), d.Screen());
	}
}
