/*
 * Writes temporary string tables under the output folder's Resources/Localization, loads Menu in a
 * chosen or forced language and checks the text, fonts and digits the localizer produces. Dispose
 * deletes the ar and debug tables after each test, so no table leaks into the next. Further tests
 * check the Arabic shaping components with their tashkeel and digit options, and the toast's
 * placement, timing and replacement.
 */
using System;
using System.IO;
using System.Linq;
using ArabicSupport;
using UnityEngine;
using Xunit;

public class LocalizationTests : Play, IDisposable
{
	/// <summary>
	/// Carries the U+064E mark and the Latin digits 12, which the option test looks for.
	/// </summary>
	const string Word = "مَرحبا 12";
	static readonly string Tables = Path.Combine(AppContext.BaseDirectory, "Resources", "Localization");

	public void Dispose()
	{
		foreach (string lang in new[] { "ar", "debug" })
			if (Directory.Exists(Path.Combine(Tables, "values-" + lang))) Directory.Delete(Path.Combine(Tables, "values-" + lang), true);
	}

	/// <summary>
	/// Writes strings.xml with the given entries plus a numbers array whose items stand, in order,
	/// for the digits 0 to 9.
	/// </summary>
	static void Table(string lang, string body, string[] numbers)
	{
		string dir = Path.Combine(Tables, "values-" + lang);
		Directory.CreateDirectory(dir);
		File.WriteAllText(Path.Combine(dir, "strings.xml"), "<resources>" + body + "<string-array name=\"numbers\">"
			+ string.Concat(numbers.Select(n => "<item>" + n + "</item>")) + "</string-array></resources>");
	}

	static void Menu(string forceLanguage)
	{
		// Runs after each scene build, so the forced language and the five fonts named by script
		// are set before the localizer first runs.
		Host.SceneLoader = name =>
		{
			Scenes.Build(name);
			FPLocalization loc = Find<FPLocalization>("Localization");
			loc.forceLanguage = forceLanguage;
			loc.LocalizedFonts.AddRange(new[] { "Latin", "Turkish", "Arabic", "Korean", "Thai" }.Select(n => new Font { name = n }));
		};
		Host.LoadScene("Menu");
		Host.Step();
	}

	static string Text(string name) { return Find<UnityEngine.UI.Text>(name).text; }

	[Fact]
	public void SystemArabicTableIsShapedWithArabicDigitsAndFont()
	{
		Table("ar", "<string name=\"total_dist\">المسافة 5</string><string name=\"km\">كم</string><string name=\"toastRate\">قيم 5</string>"
			+ "<string-array name=\"level_titles\"><item> مهمة 1 </item></string-array>", "٠١٢٣٤٥٦٧٨٩".Select(c => c.ToString()).ToArray());
		Host.SetLanguage(SystemLanguage.Arabic);
		Scenes.Start("Menu");
		Host.Step();

		// Zero distance is rendered as 0.0 with each digit taken from the numbers table; the two
		// table strings are shaped with tashkeel and digit conversion on.
		Assert.Equal(ArabicFixer.Fix("المسافة 5", true, true) + " ٠.٠ " + ArabicFixer.Fix("كم", true, true), Text("KMtext"));
		// GetTS returns the table text unshaped, while GetAS trims the item's spaces and shapes it
		// with the fixer's default options.
		Assert.Equal("قيم 5", FPLocalization.Instance.GetTS("toastRate"));
		Assert.Equal(ArabicFixer.Fix("مهمة 1"), FPLocalization.Instance.GetAS("level_titles", 0));
		Assert.Equal("ArabicFont", Config.guiskin.font.name);
		Assert.Equal("ArabicFont", Config.guiskin.GetStyle("GameLabelMission").font.name);
		Assert.True(FPLocalization.laterByLater);
	}

	[Fact]
	public void LanguageFallbackForcedTableMissesAndDigitConversions()
	{
		Host.SetLanguage(SystemLanguage.Korean);
		Menu(string.Empty);
		// Korean has no table here, so the text falls back to English.
		Assert.Equal("Total distance: 0.0 km", Text("KMtext"));
		Assert.Equal("Korean", FPLocalization.Instance.GetFont().name);
		// The fonts added at load are gone afterwards, yet GetFont still returns the one named
		// Korean.
		Assert.Empty(FPLocalization.Instance.LocalizedFonts);
		Assert.Equal("Roboto", Config.guiskin.label.font.name);
		Assert.True(FPLocalization.laterByLater && !FPLocalization.replaceFonts);
		Assert.Equal("?", FPLocalization.Instance.GetTS("no_such_key"));
		// A missing key, an out-of-range index and a missing array each give "?".
		Assert.Equal("?", FPLocalization.Instance.GetAS("level_titles", 4));
		Assert.Equal("?", FPLocalization.Instance.GetAS("no_such_array", 0));

		Table("debug", "<string name=\"km\">KM</string>", new[] { "zero", "one", "two", "three", "four", "five", "six", "seven", "eight", "nine" });
		Config.STARS = 10;
		Menu("Debug");
		// The debug table has no total_dist, so that part is "?", and 0.0 becomes z.z.
		Assert.Equal("? z.z KM", Text("KMtext"));
		Assert.Equal(": oz", Text("StarNbLabel"));
		// Number conversion keeps the first character of each item, 10 giving oz, while
		// LocalizedNumbers inserts whole items and keeps the dot: 10.5 gives onezero.five.
		Assert.Equal("oz", FPLocalization.Instance.NumberToLocalizedString(10));
		Assert.Equal("onezero.five", FPLocalization.Instance.LocalizedNumbers("10.5"));
	}

	[Fact]
	public void ArabicTextComponentsShowTheShapedText()
	{
		Scenes.Start("Menu");
		GameObject sign = new GameObject("Sign");
		TextMesh mesh = sign.AddComponent<TextMesh>();
		sign.AddComponent<Fix3dTextCS>().text = Word;
		GameObject label = new GameObject("Label");
		GUIText gui = label.AddComponent<GUIText>();
		label.AddComponent<FixGUITextCS>().text = Word;
		GameObject example = new GameObject("Example");
		GUIText exampleText = example.AddComponent<GUIText>();
		example.AddComponent<SetArabicTextExample>().text = Word;
		Host.Step();

		// Both fix components shape with tashkeel and digit conversion on, while the example
		// component turns tashkeel off.
		string shaped = ArabicFixer.Fix(Word, true, true);
		Assert.Equal(shaped, mesh.text);
		Assert.Equal(shaped, gui.text);
		Assert.Equal(ArabicFixer.Fix(Word, false, true), exampleText.text);
	}

	[Fact]
	public void ArabicTextComponentsHonourTheirOptions()
	{
		Scenes.Start("Menu");
		GameObject sign = new GameObject("Sign");
		TextMesh mesh = sign.AddComponent<TextMesh>();
		Fix3dTextCS fix3d = sign.AddComponent<Fix3dTextCS>();
		fix3d.text = Word;
		fix3d.tashkeel = false;
		GameObject label = new GameObject("Label");
		GUIText gui = label.AddComponent<GUIText>();
		FixGUITextCS fixGui = label.AddComponent<FixGUITextCS>();
		fixGui.text = Word;
		fixGui.hinduNumbers = false;
		Host.Step();

		// With tashkeel off the mark is dropped but the digits still convert; with hinduNumbers
		// off the mark stays and 1 stays Latin.
		Assert.DoesNotContain('\u064E', mesh.text);
		Assert.Contains('١', mesh.text);
		Assert.Contains('\u064E', gui.text);
		Assert.Contains('1', gui.text);
	}

	[Fact]
	public void ToastShowsCentredNearTheBottomForTwoSeconds()
	{
		Scenes.Start("Menu");
		Host.Step();
		Config.myToast.showToast("Hello");
		Host.Step();
		Host.Drawn toast = Host.Gui.Single(d => d.text == "Hello");
		// On an 800 × 480 screen the toast is 400 wide, centred, and ends 40 pixels above the
		// bottom.
		Assert.Equal(new Rect(200, 400, 400, 40), toast.rect);
		Host.Run(2.1f);
		Assert.False(Drawn("Hello"));
	}

	[Fact]
	public void ToastIsReplacedRestartedAndRespawnedPerScene()
	{
		Scenes.Start("Menu");
		Host.Step();
		Config.myToast.showToast("A");
		Host.Run(1.5f);
		Config.myToast.showToast("B");
		// Showing B at 1.5 s drops A and restarts the two-second timer, so B is still up 1.9 s
		// later and gone at 2.1 s.
		Host.Run(1.9f);
		Assert.False(Drawn("A"));
		Assert.True(Drawn("B"));
		Host.Run(0.2f);
		Assert.False(Drawn("B"));

		Application.LoadLevel("Menu");
		Host.Step();
		// After a scene reload, a toast still shows.
		Config.myToast.showToast("C");
		Host.Step();
		Assert.True(Drawn("C"));
	}
}
