/*
 * Checks the store screens and purchase popups through PlayerPrefs. This covers the store page's
 * one-time credit and ammo top-up and its routes, buying with Sale2 and PurchasePopup or through
 * the sliding msg popup, and paying for a cash pack. It also covers labels that follow prefs and
 * in-game item use. Screens are built inactive with Sleeping, given the named children they look
 * up, then woken and run a frame. Buttons are pressed through Press on the texture OnGUI last
 * drew, or clicked at a child's screen point from the camera.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoreTests : Scene
{
	/// <summary>
	/// Builds the store with its credit text and three button textures, wakes it and runs one frame
	/// so OnGUI has drawn the buttons.
	/// </summary>
	static store Store()
	{
		var s = Sleeping<store>("store");
		Make("credit", s.gameObject, typeof(TextMesh));
		s.texButtNext = new Texture(); s.texButtBuy = new Texture(); s.texButtMain = new Texture();
		s.gameObject.SetActive(true);
		Engine.Frame();
		return s;
	}

	[Fact]
	public void StoreGivesCreditOnceRaisesAmmoAndRoutes()
	{
		PlayerPrefs.SetFloat("ammo", 20);
		store s = Store();
		// The first visit raises ammo from 20 to 50 and gives 100 credit, shown as $100. A later
		// visit with credit 30 leaves it at 30.
		Assert.Equal(50f, PlayerPrefs.GetFloat("ammo"));
		Assert.Equal(100f, PlayerPrefs.GetFloat("credit"));
		Assert.Equal("$100", Text(s.transform.Find("credit").gameObject));
		// Next stores story and loads loading, Buy stores purchase, and Main stores select.
		Press(s.texButtNext);
		Assert.Equal("story", PlayerPrefs.GetString("scene"));
		Assert.Equal("loading", Application.loadedLevelName);
		PlayerPrefs.SetFloat("credit", 30);
		s = Store();
		Assert.Equal(30f, PlayerPrefs.GetFloat("credit"));
		Press(s.texButtBuy);
		Assert.Equal("purchase", PlayerPrefs.GetString("scene"));
		s = Store();
		Press(s.texButtMain);
		Assert.Equal("select", PlayerPrefs.GetString("scene"));
		s = Store();
		// Setting reset is handled within a frame: the flag returns to false and first_give is
		// cleared to 0.
		s.reset = true;
		Engine.Frame();
		Assert.False(s.reset);
		Assert.Equal(0f, PlayerPrefs.GetFloat("first_give"));
	}

	[Fact]
	public void SaleAndPopupBuyWithinStorageAndCredit()
	{
		PlayerPrefs.SetFloat("credit", 100);
		PlayerPrefs.SetFloat("ammo", 50);
		var popup = Sleeping<PurchasePopup>("popup", typeof(Animator), typeof(AudioSource));
		foreach (string n in new[] { "Nos", "Text" }) Make(n, popup.gameObject, typeof(Text));
		foreach (string n in new[] { "Add", "Delete", "Buy" }) Make(n, popup.gameObject, typeof(AudioSource)).audio.clip = Clip(1);
		GameObject buy = popup.transform.Find("Buy").gameObject;
		Make("Image", popup.gameObject, typeof(Image));
		popup.soundBuy = Clip(1); popup.soundCancel = Clip(1);
		popup.fortumo = Make("fortumo", typeof(Fortumo));
		popup.gameObject.SetActive(true);
		var sale = Sleeping<Sale2>("sale");
		Make("nos", sale.gameObject, typeof(Text));
		var sprite = new Sprite();
		((Image)Make("Image", sale.gameObject, typeof(Image)).GetComponent(typeof(Image))).sprite = sprite;
		sale.price = 10; sale.product = "Ammo"; sale.type = "ammo"; sale.desc = "Bullets"; sale.nos = 10;
		sale.dialog = popup.transform;
		sale.gameObject.SetActive(true);
		Engine.Frame();
		Assert.Equal("50", Label(sale.transform.Find("nos").gameObject));

		sale.Buy();
		Assert.Equal("Ammo", PlayerPrefs.GetString("sale_product"));
		Assert.Equal(sprite, ((Image)popup.transform.Find("Image").GetComponent(typeof(Image))).sprite);
		Assert.True(((Animator)popup.GetComponent(typeof(Animator))).GetCurrentAnimatorStateInfo(0).IsName("show"));
		// Buy passes the product, sprite and text to the popup and plays show. 60/100 is the ammo
		// of 50 plus one pack of 10 against a storage of 100, and Delete starts hidden.
		Assert.Equal("//Ammo\n\nBullets\nPRICE : $10\n60/100", Label(popup.transform.Find("Text").gameObject));
		Assert.False(popup.transform.Find("Delete").gameObject.activeSelf);
		for (int i = 0; i < 5; i++) popup.Add();
		Assert.Equal("5", Label(popup.transform.Find("Nos").gameObject));
		// Five adds of 10 bring the 50 to 100/100 Storage Full. That sets max and hides Add, while
		// Buy stays shown.
		Assert.EndsWith("100/100 Storage Full", Label(popup.transform.Find("Text").gameObject));
		Assert.True(popup.max);
		Assert.False(popup.transform.Find("Add").gameObject.activeSelf);
		Assert.True(buy.activeSelf);
		popup.Delete();
		Assert.True(popup.transform.Find("Delete").audio.isPlaying);
		popup.Buy();
		// After one Delete the count is 4. Buy charges 4 × 10 = 40 from credit 100 and adds 40
		// ammo to 50, then plays soundBuy and hides.
		Assert.Equal(60f, PlayerPrefs.GetFloat("credit"));
		Assert.Equal(90f, PlayerPrefs.GetFloat("ammo"));
		Assert.Equal(popup.soundBuy, popup.audio.clip);
		Assert.True(((Animator)popup.GetComponent(typeof(Animator))).GetCurrentAnimatorStateInfo(0).IsName("hide"));
		PlayerPrefs.SetFloat("ammo", 100);
		sale.Buy();
		// With ammo already at 100, opening the sale hides the popup's Buy button.
		Assert.False(buy.activeSelf);

		sale.product = "Helmet"; sale.type = "helmet"; sale.price = 500; sale.nos = 1; sale.single = true;
		sale.Buy();
		// A single helmet at 500 against credit 60 shows LOW CASH. Buying then plays soundCancel
		// and changes no pref.
		Assert.StartsWith("LOW CASH", Label(popup.transform.Find("Text").gameObject));
		Assert.True(buy.activeSelf);
		popup.Buy();
		Assert.Equal(popup.soundCancel, popup.audio.clip);
		Assert.Equal(60f, PlayerPrefs.GetFloat("credit"));
		Assert.Equal(0f, PlayerPrefs.GetFloat("helmet"));
		PlayerPrefs.SetFloat("credit", 1000);
		sale.Buy();
		popup.Buy();
		// With credit 1000 the helmet costs 500 and sets helmet to 1. Once it is owned, the next
		// sale hides Buy.
		Assert.Equal(1f, PlayerPrefs.GetFloat("helmet"));
		Assert.Equal(500f, PlayerPrefs.GetFloat("credit"));
		sale.Buy();
		Assert.False(buy.activeSelf);
	}

	[Fact]
	public void SingleSaleToggleTurnsOffOnceOwned()
	{
		var sale = Sleeping<Sale2>("sale");
		var toggle = (Toggle)Make("Toggle", sale.gameObject, typeof(Toggle)).GetComponent(typeof(Toggle));
		sale.single = true; sale.product = "Helmet";
		sale.gameObject.SetActive(true);
		Engine.Frame();
		Assert.True(toggle.isOn);
		// The toggle starts on and goes off within a second of the pref named by product, Helmet,
		// becoming 1.
		PlayerPrefs.SetFloat("Helmet", 1);
		Engine.Run(1);
		Assert.False(toggle.isOn);
	}

	[Fact]
	public void MsgPopupSlidesInBuysAndSlidesBack()
	{
		// msg reads its sale from the sale_ prefs, which here match the Sale2 case and so give the
		// same text.
		PlayerPrefs.SetString("sale_product", "Ammo"); PlayerPrefs.SetString("sale_desc", "Bullets");
		PlayerPrefs.SetFloat("sale_price", 10); PlayerPrefs.SetString("sale_type", "ammo"); PlayerPrefs.SetFloat("sale_nos", 10);
		Camera cam = (Camera)Tagged("MainCamera", typeof(Camera)).GetComponent(typeof(Camera));
		cam.transform.position = new Vector3(0, 0, -10);
		store s = Store();
		var m = Sleeping<msg>("msg", typeof(AudioSource));
		m.transform.parent = s.transform;
		m.transform.position = new Vector3(10, 0, 0);
		m.soundBuy = Clip(1); m.soundCancel = Clip(1);
		var at = new[] { new Vector3(-3, -1, 0), new Vector3(3, -1, 0), new Vector3(1.5f, 1, 0), new Vector3(-1.5f, 1, 0) };
		string[] names = { "ok", "buy", "add", "delete" };
		for (int i = 0; i < 4; i++) Make(names[i], m.gameObject, typeof(Renderer), typeof(AudioSource)).transform.localPosition = at[i];
		Make("nos", m.gameObject, typeof(TextMesh), typeof(Renderer));
		Make("text", m.gameObject, typeof(TextMesh));
		Make("dark", m.gameObject, typeof(Renderer));
		m.gameObject.SetActive(true);
		Engine.Frame();
		m.StartCoroutine(m.showMsg(""));
		Engine.Run(0.2f);
		// showMsg slides the popup from x 10 to 0 within 0.2 s, and buy or ok slides it back to
		// 10.
		Assert.Equal(0f, m.transform.position.x, 3);
		GameObject text = m.transform.Find("text").gameObject;
		Assert.Equal("//Ammo\n\nBullets\nPRICE : $10\n60/100", Text(text));
		// Clicks at a child's world position, turned into screen space by the camera, then runs
		// the frame that handles the click.
		System.Action<string> click = n => { Input.Click(cam.WorldToScreenPoint(m.transform.Find(n).position)); Engine.Frame(); };
		for (int i = 0; i < 5; i++) click("add");
		Assert.Equal("5", Text(m.transform.Find("nos").gameObject));
		Assert.EndsWith("100/100 Storage Full", Text(text));
		click("delete");
		Assert.Equal("4", Text(m.transform.Find("nos").gameObject));
		// Four packs at 10 leave credit at 60 and ammo at 90, the same sums as the Sale2 case.
		click("buy");
		Assert.Equal(60f, PlayerPrefs.GetFloat("credit"));
		Assert.Equal(90f, PlayerPrefs.GetFloat("ammo"));
		Assert.Equal(m.soundBuy, m.audio.clip);
		Engine.Run(0.2f);
		Assert.Equal(10f, m.transform.position.x, 3);
		m.StartCoroutine(m.showMsg(""));
		Engine.Run(0.2f);
		PlayerPrefs.SetFloat("sale_price", 100);
		click("buy");
		// With sale_price raised to 100, buy shows LOW CASH and plays soundCancel, and credit
		// stays at 60.
		Assert.StartsWith("LOW CASH", Text(text));
		Assert.Equal(m.soundCancel, m.audio.clip);
		Assert.Equal(60f, PlayerPrefs.GetFloat("credit"));
		click("ok");
		Engine.Run(0.2f);
		Assert.Equal(10f, m.transform.position.x, 3);
	}

	[Fact]
	public void CashPackAnsweredUnpaidThenPaid()
	{
		PlayerPrefs.SetFloat("credit", 5);
		Camera cam = (Camera)Tagged("MainCamera", typeof(Camera)).GetComponent(typeof(Camera));
		cam.transform.position = new Vector3(0, 0, -10);
		var p = Sleeping<purchase>("purchase");
		p.texButtBack = new Texture();
		Make("credit", p.gameObject, typeof(TextMesh));
		GameObject pack = Make("pack", p.gameObject);
		Make("load", pack, typeof(Renderer));
		var item = (purchaseItem)pack.AddComponent(typeof(purchaseItem));
		item.type = "cash1"; item.price = 100;
		var pay = (Fortumo)pack.AddComponent(typeof(Fortumo));
		p.gameObject.SetActive(true);
		Engine.Frame();
		// Opening the page with no ammo pref sets ammo to 10, and credit shows $5.
		Assert.Equal(10f, PlayerPrefs.GetFloat("ammo"));
		Assert.Equal("$5", Text(p.transform.Find("credit").gameObject));
		Input.Click(cam.WorldToScreenPoint(pack.transform.position));
		Engine.Frame();
		// A click on the unpaid pack sets cash1 to 1. The next frame shows the load renderer with
		// nothing drawn by OnGUI. The frame after clears cash1 and buying and leaves credit at 5.
		Assert.Equal(1f, PlayerPrefs.GetFloat("cash1"));
		Engine.Frame();
		Assert.True(pack.transform.Find("load").renderer.enabled);
		Assert.Empty(GUI.drawn);
		Engine.Frame();
		Assert.Equal(0f, PlayerPrefs.GetFloat("cash1"));
		Assert.Equal(0f, PlayerPrefs.GetFloat("buying"));
		Assert.Equal(5f, PlayerPrefs.GetFloat("credit"));
		Engine.Run(0.5f);
		pay.SetPaid(true);
		Input.Click(cam.WorldToScreenPoint(pack.transform.position));
		Engine.Run(0.1f);
		// Once paid, the click adds the item price of 100 to the credit of 5.
		Assert.Equal(105f, PlayerPrefs.GetFloat("credit"));
		Press(p.texButtBack);
		Assert.Equal("store", PlayerPrefs.GetString("scene"));
		Assert.Equal("loading", Application.loadedLevelName);
	}

	[Fact]
	public void LabelsFollowThePrefs()
	{
		PlayerPrefs.SetFloat("credit", 5);
		PlayerPrefs.SetFloat("ammo", 40);
		GameObject credit = Make("credit", typeof(Text), typeof(displayCredit));
		var inv = Sleeping<inventory>("inventory");
		inv.type = "ammo";
		GameObject invNos = Make("nos", inv.gameObject, typeof(TextMesh));
		inv.gameObject.SetActive(true);
		var it = Sleeping<item>("item");
		it.type = "health"; it.isTextMesh = true;
		GameObject itemNos = Make("nos", it.gameObject, typeof(TextMesh));
		it.gameObject.SetActive(true);
		Engine.Frame();
		Assert.Equal("$5", Label(credit));
		// Before any health pref the item shows 0. Each label takes the new value within 0.5 s of
		// its pref changing.
		Assert.Equal("40", Text(invNos));
		Assert.Equal("0", Text(itemNos));
		PlayerPrefs.SetFloat("credit", 7);
		PlayerPrefs.SetFloat("ammo", 39);
		PlayerPrefs.SetFloat("health", 2);
		Engine.Run(0.5f);
		Assert.Equal("$7", Label(credit));
		Assert.Equal("39", Text(invNos));
		Assert.Equal("2", Text(itemNos));
	}

	[Fact]
	public void ItemClickUsesPacksAndGrenades()
	{
		GameObject info = Tagged("info", typeof(Text), typeof(info));
		GameObject playerObject = Tagged("Player", typeof(BoxCollider));
		Prefab("SmokeBomb", "smoke", typeof(SphereCollider), typeof(Rigidbody));
		GameObject plane = Path(playerObject, "Weapon/m4a1/Plane01", typeof(Renderer));
		var it = Sleeping<item>("item");
		it.transform.parent = Path(playerObject, "UI/Canvas/Inventory").transform;
		Make("nos", it.gameObject, typeof(Text));
		it.type = "health";
		it.gameObject.SetActive(true);
		Engine.Frame();
		player.health = 85;
		PlayerPrefs.SetFloat("health", 1);
		it.OnClick();
		// A health pack takes health from 85 to 100, not 115, spends the pack and shows +30% to
		// Health. With none left it shows No Health Pack.
		Assert.Equal(100f, player.health);
		Assert.Equal(0f, PlayerPrefs.GetFloat("health"));
		Assert.Equal("+30% to Health", Label(info));
		it.OnClick();
		Assert.Equal("No Health Pack", Label(info));
		PlayerPrefs.SetFloat("smokebomb", 1);
		it.type = "smokebomb";
		it.OnClick();
		Assert.Equal(0f, PlayerPrefs.GetFloat("smokebomb"));
		Assert.Equal("Grenade -1", Label(info));
		Assert.False(plane.renderer.enabled);
		// A grenade spends one smokebomb and hides the weapon's Plane01. It also spawns a
		// SmokeBomb copy, found by its smoke tag, moving at 10 along z. The plane shows again by
		// 1.02 s.
		Assert.Equal(10f, GameObject.FindWithTag("smoke").rigidbody.velocity.z, 3);
		Engine.Run(1.02f);
		Assert.True(plane.renderer.enabled);
		it.OnClick();
		Assert.Equal("No Grenade", Label(info));
		// Here clover and kill only show their messages, with no prefs set for them.
		it.type = "clover";
		it.OnClick();
		Assert.Equal("Auto Revive", Label(info));
		it.type = "kill";
		it.OnClick();
		Assert.Equal("Auto License", Label(info));
	}
}
