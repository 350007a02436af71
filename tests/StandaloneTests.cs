using System.Collections.Generic;
using bririlin.unity.ui;
using main.zext;
using native;
using system.billing.util;
using Tests;
using UnityEngine;
using Xunit;
using BillingStandIn = UnityEngine.AndroidPlugins.Utility;
using PluginConfigStandIn = UnityEngine.AndroidPlugins.Config;
using WebBoxStandIn = UnityEngine.AndroidPlugins.WebBox;

// The game's stand-alone parts (depth order of isometric line objects, billing, the mailer, the web box, the text
// input panel), called as their callers call them, through the plugin stand-ins.
public class StandaloneTests
{
	static ZObjectExt Obj(int x, int y, int[] l)
	{
		ZObjectExt o = new ZObjectExt();
		if (l.Length == 4) {
			o.Init(x, y, l[0], l[1], l[2], l[3], 1);
		} else {
			o.Init(x, y, l[0], l[1], l[2], l[3], l[4], l[5], l[6], l[7], 1);
		}
		o.Setup();
		return o;
	}

	[Fact]
	public void TheLowerOfTwoLinesIsInFront()
	{
		ZObjectExt front = new ZObjectExt();
		front.Init(0, 20, 0, 0, 20, 10, 100);
		front.Setup();
		ZObjectExt back = Obj(0, 0, new[] { 20, 10, 0, 0 });
		ZObjectExt far = Obj(200, 0, new[] { 0, 0, 20, 10 });
		Assert.Equal(100, front.objectId_);
		Assert.Equal(new[] { 0, 20, 20, 30 }, front.lines_[..4]);
		Assert.Equal(1, ZObjectExt.GetFrontObject(front, back));
		Assert.Equal(2, ZObjectExt.GetFrontObject(back, front));
		Assert.Equal(-1, ZObjectExt.GetFrontObject(front, far));
	}

	// each structure type against a line (the crossing lines reach the segment hit test and GetFrontLine)
	[Theory]
	[InlineData(0, 10, new[] { 0, 0, 20, 0 }, 0, 0, new[] { 0, 0, 20, 0 }, ZObjectExt.STRUCT_HORIZONTAL, 1)]
	[InlineData(10, 0, new[] { 0, 0, 0, 20 }, 0, 0, new[] { 0, 0, 20, 10 }, ZObjectExt.STRUCT_VERTICAL, 2)]
	[InlineData(0, 20, new[] { 0, 0, 20, 10, 20, 10, 40, 0 }, 0, 0, new[] { 0, 0, 20, 10 }, ZObjectExt.STRUCT_CONVEX, 1)]
	[InlineData(0, 0, new[] { 0, 10, 20, 0, 20, 0, 40, 10 }, 10, 20, new[] { 0, 0, 20, 10 }, ZObjectExt.STRUCT_CONCAVE, 2)]
	[InlineData(10, -5, new[] { 0, 0, 0, 20 }, 0, 0, new[] { 0, 0, 20, 0 }, ZObjectExt.STRUCT_VERTICAL, 2)]
	[InlineData(0, 0, new[] { 0, 0, 20, 20 }, 0, 20, new[] { 0, 0, 20, -20 }, ZObjectExt.STRUCT_LINE, 2)]
	public void StructureTypeAndFrontObject(int ax, int ay, int[] a, int bx, int by, int[] b, int structType, int front)
	{
		ZObjectExt oa = Obj(ax, ay, a);
		Assert.Equal(structType, oa.structType_);
		Assert.Equal(front, ZObjectExt.GetFrontObject(oa, Obj(bx, by, b)));
	}

	// a long horizontal line (no top-view fit) holds what is above it; a line far below another is not behind it
	[Fact]
	public void EdgeTestsKeepTheirSign()
	{
		ZObjectExt h = Obj(0, 10, new[] { 0, 0, 40, 0 });
		Assert.False(h.tvFit_);
		Assert.True(h.CheckContain(5, 4));
		Assert.Equal(-1, Obj(0, 0, new[] { 0, 100, 200, 0 }).CheckWrapOverlap(Obj(0, 0, new[] { 100, 250, 150, 350 })));
	}

	// the test's thread is the UI thread of a new app; billing set up with a licence key
	static void StartApp()
	{
		new IApplication(240, 320);
		AppPlugin.Init(0, false, "MIIB-licence-key");
	}

	[Fact]
	public void InventoryIsUnpaidAndThePurchaseFlowEndsCancelled()
	{
		StartApp();
		Inventory inv = AppPlugin.QueryInventory(true, new List<string> { "coin100" });
		Assert.Equal("MIIB-licence-key", PluginConfigStandIn.LicenseKey);
		Assert.Null(Device.PurchaseOf(inv, "coin100"));
		Assert.Equal("coin100", Device.SkuDetailsOf(inv, "coin100").GetSku());
		Assert.Null(AppPlugin.LaunchPurchaseFlow("coin100"));
		AppPlugin.Finish();
		Assert.False(PluginConfigStandIn.IsInitialized());
	}

	[Fact]
	public void APaidPurchaseIsOwnedAndCanBeConsumed()
	{
		StartApp();
		BillingStandIn.SetPurchase("inapp", "{\"productId\":\"coin500\",\"purchaseToken\":\"t1\"}", "sig1");
		Purchase p = AppPlugin.LaunchPurchaseFlow("coin500");
		Assert.Equal("sig1", p.GetSignature());
		Assert.NotNull(Device.PurchaseOf(AppPlugin.QueryInventory(false, null), "coin500"));
		Assert.True(AppPlugin.ConsumeItem(p));
	}

	[Fact]
	public void LaunchMailerOpensTheMailWithSubjectAndText()
	{
		StartApp();
		AppPlugin.LaunchMailer("フレンドID", "ID: 123,456");
		Assert.Equal(new[] { "フレンドID", "ID: 123,456" }, BillingStandIn.Mails()[^1]);
	}

	[Fact]
	public void WebBoxKeepsItsRectUrlAndVisibility()
	{
		StartApp();
		Assert.True(WebBoxPlugin.Create());
		WebBoxPlugin.SetViewRect(10, 20, 200, 100);
		WebBoxPlugin.LoadUrl("http://127.0.0.1:1/news");
		Assert.True(WebBoxPlugin.Visible());
		WebBoxPlugin.SetVisible(false);
		Assert.False(WebBoxPlugin.Visible());
		Assert.Equal(new[] { 10, 20, 200, 100 }, WebBoxStandIn.Rect);
		Assert.Equal("http://127.0.0.1:1/news", WebBoxStandIn.Url);
		WebBoxPlugin.Dispose();
		Assert.False(WebBoxStandIn.Created);
	}

	[Fact]
	public void MainPanelReturnsTheTypedTextOrNullWhenCancelled()
	{
		StartApp();
		Input.Reset();
		Input.QueueTypedText("ABCDEFGHIJKLMNOP");
		Input.QueueTypedText(null);
		string answer = "not called";
		Assert.Equal("ABCDEFGHIJKLMN", new panel.MainPanel("ﾆｯｸﾈｰﾑ", "").Show(new Canvas()));
		new panel.MainPanel("ﾆｯｸﾈｰﾑ", "", 8).Show(new Canvas(), delegate(string text) { answer = text; });
		Assert.Null(answer);
	}
}
