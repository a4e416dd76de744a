/*
 * Loads one language's text asset into a table keyed by kind. The table is built on first use and
 * built again whenever o.d.lang changes. Each public method reads one kind: a page's text with the
 * id put into {0}, the kind's size, or its page count. Every entry of a kind shares one size and
 * one page count, so the id argument does not change what Size or Length return.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Every text of the game, read from Resources/text/JA or EN (the file follows o.d.lang).
/// A line of the file is "kind|size|page 1|page 2|..."; "{0}" in a page is the entry's id
/// (an enum member name or a number).
/// </summary>
public class TextSet {
	public class PurchaseData {
		public enum eTYPE {
			ADS_TITLE = 0,
			ADS_DESC,
			ADS_SUCCESS,
			DONATION_TITLE,
			DONATION_DESC,
			DONATION_SUCCESS,
			FAILURE,
		}
	}

	public class SteamData {
		public enum eTYPE {
			HINT_TIPS = 0,
			HINT_PROMPT,
		}
	}

	private class Entry {
		public float size;
		public string[] pages;
	}

	/// <summary>
	/// Maps each kind to its entry; the table is null until the first Get.
	/// </summary>
	private Dictionary<string, Entry> entries;
	/// <summary>
	/// The language the table was loaded for; a mismatch with o.d.lang reloads it.
	/// </summary>
	private Data.eLANG lang;

	private Entry Get(string kind) {
		if (entries == null || lang != o.d.lang) {
			lang = o.d.lang;
			entries = new Dictionary<string, Entry>();
			// Resources.Load gives null when the asset is absent, and reading asset.text then
			// throws.
			TextAsset asset = (TextAsset)Resources.Load("text/" + lang);
			foreach (string line in asset.text.Split('\n')) {
				// TrimEnd('\r') lets files with CRLF line ends parse. Lines with fewer than three
				// fields, such as blank ones, are skipped.
				string[] fields = line.TrimEnd('\r').Split('|');
				if (fields.Length < 3) continue;
				Entry e = new Entry();
				// Uses the invariant culture, so a size of 1.5 reads the same in any locale.
				e.size = float.Parse(fields[1], System.Globalization.CultureInfo.InvariantCulture);
				e.pages = new string[fields.Length - 2];
				System.Array.Copy(fields, 2, e.pages, 0, e.pages.Length);
				// A repeated kind replaces the earlier line.
				entries[fields[0]] = e;
			}
		}
		// An unknown kind throws KeyNotFoundException.
		return entries[kind];
	}

	private string Text(string kind, object id, int page = 0) {
		// An enum id gives its member name and an int gives its digits; a page past the end
		// throws. For a line "info|24|{0}", InfoText(Info.eINFO.ITEM) gives "ITEM".
		return Get(kind).pages[page].Replace("{0}", id.ToString());
	}

	private float Size(string kind) {
		return Get(kind).size;
	}

	private int Length(string kind) {
		return Get(kind).pages.Length;
	}

	public string NarrationText(int data, int page) { return Text("narration", data, page); }
	public float NarrationSize(int data) { return Size("narration"); }
	public int NarrationTextLength(int data) { return Length("narration"); }

	public string NoticeText(Notice.eTYPE type, int page) { return Text("notice", type, page); }
	public float NoticeTextSize(Notice.eTYPE type) { return Size("notice"); }
	public int NoticeTextLength(Notice.eTYPE type) { return Length("notice"); }

	public string TipsText(Data.eHELP help, int page) { return Text("tips", help, page); }
	public int TipsTextLength(Data.eHELP help) { return Length("tips"); }

	public string SteamText(SteamData.eTYPE type) { return Text("steam", type); }
	public float SteamTextSize(SteamData.eTYPE type) { return Size("steam"); }

	/// <summary>
	/// The empty id leaves {0} blank, and the line number picks the page.
	/// </summary>
	public string TitleText(int line) { return Text("title", "", line); }
	public int TitleTextLength() { return Length("title"); }

	public string CharacterName(Character.eTYPE type) { return Text("character.name", type); }
	public float CharacterNameSize(Character.eTYPE type) { return Size("character.name"); }
	public string CharacterDesc(Character.eTYPE type) { return Text("character.desc", type); }
	public float CharacterDescSize(Character.eTYPE type) { return Size("character.desc"); }

	public string ItemName(Data.eITEM item) { return Text("item.name", item); }
	public float ItemNameSize(Data.eITEM item) { return Size("item.name"); }
	public string ItemDesc(Data.eITEM item) { return Text("item.desc", item); }
	public float ItemDescSize(Data.eITEM item) { return Size("item.desc"); }
	public string ItemFailed(Item.eUSE_ITEM_RESULT result) { return Text("item.failed", result); }
	public float ItemFailedSize(Item.eUSE_ITEM_RESULT result) { return Size("item.failed"); }

	public string AchievementName(Data.eACHIEVEMENT type) { return Text("achievement.name", type); }
	public float AchievementNameSize(Data.eACHIEVEMENT type) { return Size("achievement.name"); }
	public string AchievementDesc(Data.eACHIEVEMENT type) { return Text("achievement.desc", type); }
	public float AchievementDescSize(Data.eACHIEVEMENT type) { return Size("achievement.desc"); }

	public string VasesText(Vases.eVASES msg) { return Text("vases", msg); }
	public float VasesTextSize(Vases.eVASES msg) { return Size("vases"); }
	/// <summary>
	/// Any int is cast; a value with no member, such as 30, puts "30" into {0}.
	/// </summary>
	public string VasesText(int msg) { return VasesText((Vases.eVASES)msg); }
	public float VasesTextSize(int msg) { return VasesTextSize((Vases.eVASES)msg); }

	public string RetryDesc() { return Text("retry", ""); }
	public float RetryDescSize() { return Size("retry"); }

	public string DiaryText(int page) { return Text("diary", "", page); }
	public float DiaryTextSize(int page) { return Size("diary"); }
	public int DiaryTextLength() { return Length("diary"); }
	public string DocText(int page) { return Text("doc", "", page); }
	public float DocTextSize(int page) { return Size("doc"); }
	public int DocTextLength() { return Length("doc"); }
	public string LetterText(int page) { return Text("letter", "", page); }
	public float LetterTextSize(int page) { return Size("letter"); }
	public int LetterTextLength() { return Length("letter"); }

	public string VideoDesc() { return Text("video", ""); }
	public float VideoDescSize() { return Size("video"); }

	public string KeyText(Data.eKEY key) { return Text("key", key); }
	public float KeyTextSize(Data.eKEY key) { return Size("key"); }
	/// <summary>
	/// The cast turns the number into a member name for {0}.
	/// </summary>
	public string KeyDescText(int key) { return Text("key.desc", (Data.eKEY)key); }
	public float KeyDescSize() { return Size("key.desc"); }

	public string HintText(Data.eEVENT hint) { return Text("hint", hint); }
	public float HintTextSize(Data.eEVENT hint) { return Size("hint"); }

	public string PurchasesText(PurchaseData.eTYPE type) { return Text("purchases", type); }
	public float PurchasesTextSize(PurchaseData.eTYPE type) { return Size("purchases"); }

	public string CategoryName(BoxManager.eCATEGORY category) { return Text("category", category); }
	public float CategoryNameSize(BoxManager.eCATEGORY category) { return Size("category"); }

	public string SubtitlesText(int id) { return Text("subtitles", id); }
	public float SubtitlesTextSize(int id) { return Size("subtitles"); }
	/// <summary>
	/// The page number fills {0} of the first page; it does not choose a page.
	/// </summary>
	public string EndrollText(int page) { return Text("endroll", page); }
	public float EndrollTextSize(int page) { return Size("endroll"); }

	public string InfoText(Info.eINFO info) { return Text("info", info); }
}
