/*
 * Turns compact morphology tags for Hebrew and Greek words into space-separated English
 * descriptions, using switch tables over fixed character positions or hyphen-separated fields.
 * ExpandHebMorphology treats the first character as a prefix that only chooses between two
 * verb-stem tables. It parses the rest by position, with one branch for codes that contain a
 * hyphen and another for codes that do not. ExpandGrkMorphology splits hyphenated or
 * keyword-bearing codes into up to four fields per segment, with '+' marking an attached clitic
 * segment, and reads any other code by position. Neither method keeps state between calls, and
 * both catch every exception: the Hebrew one then returns the code as it stands at that point, the
 * Greek one an empty string.
 */
using System;
using System.Linq;
using System.Text;

namespace BibleCrawler
{
	/// <summary>
	/// Has no fields, so one instance can serve any number of calls; the two methods share no code
	/// and can be called in any order.
	/// </summary>
	class Morphexpander
	{
		/// <summary>
		/// Reads the code as a prefix character, then a category letter, then positional detail
		/// letters, and appends one word or phrase per recognised letter to a StringBuilder. A
		/// letter that matches no case at its position adds nothing, and an unrecognised category
		/// letter gives an empty string. A null code throws inside the try, and the catch returns
		/// null.
		/// </summary>
		public string ExpandHebMorphology(string morphcode)
		{
			// Most positions are read with Substring(i, 1) and no length check. A code too short
			// for its category throws ArgumentOutOfRangeException and reaches the catch, which
			// returns morphcode; once the second statement has run, that is the input minus its
			// first character, not the original input.
			try
			{
				StringBuilder sb = new StringBuilder();
				// The prefix is used only when it is joined with the stem letter in the two verb
				// cases; every other branch ignores it.
				string preftag = morphcode.Substring(0, 1);
				// From here on, index 0 is the category letter, and every offset below counts from
				// this string without the prefix.
				morphcode = morphcode.Substring(1);
				// A prefix followed by a space gives an empty result before any lookup is tried.
				if (morphcode.StartsWith(" "))
				{
					return "";
				}
				// The hyphen test looks at the whole remainder. A hyphen anywhere, even in the
				// trailing detail, sends the code to the second table set below instead of this
				// one.
				if (morphcode.Contains("-") == false)
				{
					// FIRST LETTER = COOMON FORMS ETC
					switch (morphcode.Substring(0, 1))
					{
						// Noun layout: index 1 type, 2 gender, 3 number, 4 state, then a copied
						// tail from index 5. Only index 1 is read without a guard, so the bare
						// remainder "n" throws and the catch returns "n".
						case "n":
							sb.Append("noun");
							switch (morphcode.Substring(1, 1))
							{
								case "c":
									sb.Append(" common");
									break;
								case "p":
									sb.Append(" proper");
									break;
								case "g":
									sb.Append(" gentilic");
									break;
							}
							// Each later position is read only if the code reaches it, so a short
							// noun code such as "ncm" stops at "noun common masc" instead of
							// throwing.
							if (morphcode.Length > 2)
							{
								switch (morphcode.Substring(2, 1))
								{
									case "m":
										sb.Append(" masc");
										break;
									case "f":
										sb.Append(" fem");
										break;
									case "b":
										sb.Append(" both");
										break;
								}
								if (morphcode.Length > 3)
								switch (morphcode.Substring(3, 1))
								{
									case "s":
										sb.Append(" sing");
										break;
									case "d":
										sb.Append(" dual");
										break;
									case "p":
										sb.Append(" plural");
										break;
								}
								if (morphcode.Length > 4)
								switch (morphcode.Substring(4, 1))
								{
									case "a":
										sb.Append(" absolute");
										break;
									case "c":
										sb.Append(" construct");
										break;
									case "d":
										sb.Append(" determined");
										break;
								}
								// This guard is the same one used for the state letter, not a
								// check for index 5. A five-character remainder therefore appends
								// a space and an empty tail: "ncmsa" becomes "noun common masc
								// sing absolute " with a trailing space, while "ncmsa1" adds " 1".
								if (morphcode.Length > 4)
								{
									sb.Append(" ");
									sb.Append(morphcode.Substring(5));
								}
							}
							break;
						// The adjective layout has no type letter, so each field sits one place
						// left of its noun position: index 1 gender, 2 number, 3 state. None of
						// these reads is guarded, so the remainder needs at least four characters
						// or the catch returns it.
						case "a":
							sb.Append("adj");
							switch (morphcode.Substring(1, 1))
							{
								case "m":
									sb.Append(" masc");
									break;
								case "f":
									sb.Append(" fem");
									break;
								case "b":
									sb.Append(" both");
									break;
							}
							switch (morphcode.Substring(2, 1))
							{
								case "s":
									sb.Append(" sing");
									break;
								case "d":
									sb.Append(" dual");
									break;
								case "p":
									sb.Append(" plural");
									break;
							}
							switch (morphcode.Substring(3, 1))
							{
								case "a":
									sb.Append(" absolute");
									break;
								case "c":
									sb.Append(" construct");
									break;
								case "d":
									sb.Append(" determined");
									break;
							}
							// Always true once the three reads above succeed, so every adjective
							// result ends with a space followed by whatever lies beyond index 3,
							// even if that is nothing.
							if (morphcode.Length > 3)
							{
								sb.Append(" ");
								sb.Append(morphcode.Substring(4));
							}
							break;
						// Number layout: index 1 ordinal or cardinal, then gender, number and
						// state at indices 2 to 4. All are read without a guard, so a remainder
						// shorter than five characters throws into the catch.
						case "u":
							sb.Append("number");
							switch (morphcode.Substring(1, 1))
							{
								case "o":
									sb.Append(" ordinal");
									break;
								case "c":
									sb.Append(" cardinal");
									break;
							}
							switch (morphcode.Substring(2, 1))
							{
								case "m":
									sb.Append(" masc");
									break;
								case "f":
									sb.Append(" fem");
									break;
								case "b":
									sb.Append(" both");
									break;
							}
							switch (morphcode.Substring(3, 1))
							{
								case "s":
									sb.Append(" sing");
									break;
								case "d":
									sb.Append(" dual");
									break;
								case "p":
									sb.Append(" plural");
									break;
							}
							switch (morphcode.Substring(4, 1))
							{
								case "a":
									sb.Append(" absolute");
									break;
								case "c":
									sb.Append(" construct");
									break;
								case "d":
									sb.Append(" determined");
									break;
							}
							// Always true once index 4 has been read, so the tail from index 5 is
							// appended after a space even when it is empty.
							if (morphcode.Length > 4)
							{
								sb.Append(" ");
								sb.Append(morphcode.Substring(5));
							}
							break;
						// Verb layout: index 1 stem, index 2 form, then everything from index 3
						// copied as-is. With prefix '@', the remainder "vqp3ms" gives "verb qal
						// perfect 3ms".
						case "v":
							sb.Append("verb");
							// The lookup key is the prefix plus the stem letter, so one letter can
							// map to different stems: 'H' gives "Hofal" under '@' and "hishtafel"
							// under '%'. Any other prefix matches no case, and the stem word is
							// left out.
							switch (preftag + morphcode.Substring(1, 1))
							{
								case "@q":
									sb.Append(" qal");
									break;
								case "@Q":
									sb.Append(" qal passive");
									break;
								case "@n":
									sb.Append(" nifal");
									break;
								case "@h":
									sb.Append(" hifil");
									break;
								case "@H":
									sb.Append(" Hofal");
									break;
								case "@t":
									sb.Append(" hitpael");
									break;
								case "@p":
									sb.Append(" piel");
									break;
								case "@P":
									sb.Append(" Pual");
									break;
								case "@a":
									sb.Append(" palel");
									break;
								case "@b":
									sb.Append(" pealal");
									break;
								case "@c":
									sb.Append(" pilel");
									break;
								case "@d":
									sb.Append(" pilpel");
									break;
								case "@e":
									sb.Append(" polel");
									break;
								case "@k":
									sb.Append(" poel");
									break;
								case "@m":
									sb.Append(" tifil");
									break;
								case "@f":
									sb.Append(" polal");
									break;
								case "@g":
									sb.Append(" polpal");
									break;
								case "@i":
									sb.Append(" pulal");
									break;
								case "@l":
									sb.Append(" poal");
									break;
								case "@u":
									sb.Append(" hotpaal");
									break;
								case "@v":
									sb.Append(" hitpolel");
									break;
								case "@w":
									sb.Append(" hitpalpel");
									break;
								case "@s":
									sb.Append(" hishtafel");
									break;
								case "@x":
									sb.Append(" nitpael");
									break;
								case "%H":
									sb.Append(" hishtafel");
									break;
								case "%S":
									sb.Append(" hitpaal");
									break;
								case "%F":
									sb.Append(" hitpeel");
									break;
								case "%G":
									sb.Append(" hitpolel");
									break;
								case "%I":
									sb.Append(" ishtafel");
									break;
								case "%K":
									sb.Append(" itpaal");
									break;
								case "%L":
									sb.Append(" itpeel");
									break;
								case "%O":
									sb.Append(" peil");
									break;
								case "%P":
									sb.Append(" polel");
									break;
								case "%Q":
									sb.Append(" safal");
									break;
								case "%R":
									sb.Append(" shafel");
									break;
								case "%A":
									sb.Append(" afel");
									break;
								case "%B":
									sb.Append(" hafel");
									break;
								case "%D":
									sb.Append(" hofal");
									break;
								case "%M":
									sb.Append(" pael");
									break;
								case "%N":
									sb.Append(" peal");
									break;
								case "%V":
									sb.Append(" itpoel");
									break;
							}
							// Read without a length check, so a verb remainder shorter than three
							// characters throws into the catch.
							switch (morphcode.Substring(2, 1))
							{
								case "p":
									sb.Append(" perfect");
									break;
								case "i":
									sb.Append(" imperfect");
									break;
								case "w":
									sb.Append(" wayyitqol");
									break;
								case "v":
									sb.Append(" imperative");
									break;
								case "c":
									sb.Append(" infinitive construct");
									break;
								case "a":
									sb.Append(" infinitive absolute");
									break;
								case "P":
									sb.Append(" participle");
									break;
								case "s":
									sb.Append(" Passive participle");
									break;
							}
							// Always true after the read above, so a three-character remainder
							// such as "vqp" ends with a trailing space.
							if (morphcode.Length > 2)
							{
								sb.Append(" ");
								sb.Append(morphcode.Substring(3));
							}
							break;
						// Only 'i' at index 1 is named, and any other letter there adds nothing.
						// Everything from index 2 is copied unparsed after a space.
						case "p":
							sb.Append("pronoun");
							switch (morphcode.Substring(1, 1))
							{
								case "i":
									sb.Append(" independent");
									break;
							}
							if (morphcode.Length > 2)
							{
								sb.Append(" ");
								sb.Append(morphcode.Substring(2));
							}
							break;
						// One subtype letter at index 1, read without a guard, then the tail from
						// index 2. A two-character remainder such as "Pc" gives "particle
						// conjunction" with no trailing space, because the guard needs more than
						// two characters.
						case "P":
							sb.Append("particle");
							switch (morphcode.Substring(1, 1))
							{
								case "a":
									sb.Append(" definite article");
									break;
								case "c":
									sb.Append(" conjunction");
									break;
								case "d":
									sb.Append(" adverb");
									break;
								case "g":
									sb.Append(" interrogative");
									break;
								case "i":
									sb.Append(" interjection");
									break;
								case "n":
									sb.Append(" negative");
									break;
								case "o":
									sb.Append(" object-marker");
									break;
								case "p":
									sb.Append(" preposition");
									break;
							}
							if (morphcode.Length > 2)
							{
								sb.Append(" ");
								sb.Append(morphcode.Substring(2));
							}
							break;
						// This category reads no detail and drops any further characters.
						case "x":
							sb.Append("paragraph");
							break;

					}
				}
				// This test and the one above are exact opposites on the same unchanged string, so
				// only one of the two blocks runs for any code that gets this far. In this block
				// the subtype letter sits at index 2; the code never checks what character is at
				// index 1.
				if (morphcode.Contains("-") == true)
				{
					// AFTER A HYPHEN DENOTES FUNCTIONAL WORDS
					switch (morphcode.Substring(0, 1))
					{
						// Only 'd' at index 2 adds a word, and nothing after it is copied, so
						// "R-d" and "R-dxyz" both give "preposition definite".
						case "R":
							sb.Append("preposition");
							if (morphcode.Length > 2)
							{
								switch (morphcode.Substring(2, 1))
								{
									case "d":
										sb.Append(" definite");
										break;
								}
							}
							break;
						// Conjunction, consecutive and adverb read no detail, and any further
						// characters are dropped.
						case "C":
							sb.Append("conjunction");
							break;
						case "c":
							sb.Append("consecutive");
							break;
						case "D":
							sb.Append("adverb");
							break;
						// 'p' at index 2 marks personal, and the tail from index 3 is copied after
						// a space, so "P-p3ms" gives "pronoun personal 3ms".
						case "P":
							sb.Append("pronoun");
							if (morphcode.Length > 2)
							{
								switch (morphcode.Substring(2, 1))
								{
									case "p":
										sb.Append(" personal");
										break;
								}
							}
							if (morphcode.Length > 3)
							{
								sb.Append(" ");
								sb.Append(morphcode.Substring(3));
							}
							break;
						// The type letter at index 2 selects one of four descriptions, and the
						// tail from index 3 is copied as in the pronoun case: "S-p1cs" gives
						// "suffix personal 1cs".
						case "S":
							sb.Append("suffix");
							if (morphcode.Length > 2)
							{
								switch (morphcode.Substring(2, 1))
								{
									case "d":
										sb.Append(" directional");
										break;
									case "h":
										sb.Append(" paragogic hé");
										break;
									case "n":
										sb.Append(" paragogic nun");
										break;
									case "p":
										sb.Append(" personal");
										break;
								}
							}
							if (morphcode.Length > 3)
							{
								sb.Append(" ");
								sb.Append(morphcode.Substring(3));
							}
							break;
						// One subtype letter at index 2; unlike the pronoun and suffix cases, no
						// tail is appended.
						case "T":
							sb.Append("particle");
							if (morphcode.Length > 2)
							{
								switch (morphcode.Substring(2, 1))
								{
									case "c":
										sb.Append(" conditional");
										break;
									case "d":
										sb.Append(" definite article");
										break;
									case "j":
										sb.Append(" interjection");
										break;
									case "m":
										sb.Append(" demonstrative");
										break;
									case "n":
										sb.Append(" negative");
										break;
									case "o":
										sb.Append(" object indicator");
										break;
									case "r":
										sb.Append(" relative");
										break;
									case "i":
										sb.Append(" interrogative");
										break;
								}
							}
							break;
						// The type at index 2 is read without a guard, so "N-" throws into the
						// catch. Gender, number and state at indices 3 to 5 are each guarded by
						// the nested length checks.
						case "N":
							sb.Append("noun");
							switch (morphcode.Substring(2, 1))
							{
								case "c":
									sb.Append(" common");
									break;
								case "p":
									sb.Append(" proper");
									break;
								case "g":
									sb.Append(" gentilic");
									break;
							}
							if (morphcode.Length > 3)
							{
								switch (morphcode.Substring(3, 1))
								{
									case "m":
										sb.Append(" masc");
										break;
									case "f":
										sb.Append(" fem");
										break;
									case "b":
										sb.Append(" both");
										break;
								}
								if (morphcode.Length > 4)
								{
									switch (morphcode.Substring(4, 1))
									{
										case "s":
											sb.Append(" sing");
											break;
										case "d":
											sb.Append(" dual");
											break;
										case "p":
											sb.Append(" plural");
											break;
									}
									if (morphcode.Length > 5)
									{
										switch (morphcode.Substring(5, 1))
										{
											case "a":
												sb.Append(" absolute");
												break;
											case "c":
												sb.Append(" construct");
												break;
											case "d":
												sb.Append(" definite");
												break;
										}
									}
								}
							}
							// This guard sits outside the nested checks and needs more than six
							// characters. "N-cmsa" therefore gives "noun common masc sing
							// absolute" with no trailing space, and "N-cmsa1" adds " 1".
							if (morphcode.Length > 6)
							{
								sb.Append(" ");
								sb.Append(morphcode.Substring(6));
							}
							break;
						// Type, gender, number and state at indices 2 to 5 are all read without a
						// guard, so the code needs at least six characters. The gender switch here
						// has cases only for 'm' and 'f'.
						case "A":
							sb.Append("adj");
							switch (morphcode.Substring(2, 1))
							{
								case "a":
									sb.Append(" common");
									break;
								case "c":
									sb.Append(" numerical");
									break;
							}
							switch (morphcode.Substring(3, 1))
							{
								case "m":
									sb.Append(" masc");
									break;
								case "f":
									sb.Append(" fem");
									break;
							}
							switch (morphcode.Substring(4, 1))
							{
								case "s":
									sb.Append(" sing");
									break;
								case "d":
									sb.Append(" dual");
									break;
								case "p":
									sb.Append(" plural");
									break;
							}
							switch (morphcode.Substring(5, 1))
							{
								case "a":
									sb.Append(" absolute");
									break;
								case "c":
									sb.Append(" construct");
									break;
								case "d":
									sb.Append(" determined");
									break;
							}
							// The tail starts at index 6 and is appended only if present, so
							// "A-amsa" gives "adj common masc sing absolute" with no trailing
							// space.
							if (morphcode.Length > 6)
							{
								sb.Append(" ");
								sb.Append(morphcode.Substring(6));
							}
							break;
						// The stem at index 2 is joined with the prefix, as in the other verb
						// case, but looked up in its own letter table; the form is at index 3 and
						// the tail starts at index 4.
						case "V":
							sb.Append("verb");
							// With '@', "V-qp3ms" gives "verb qal perfect 3ms"; with '%', the same
							// 'q' gives "peal". The reads at indices 2 and 3 are not guarded, so
							// the code needs at least four characters.
							switch (preftag + morphcode.Substring(2, 1))
							{
								case "@N":
									sb.Append(" niphal");
									break;
								case "@q":
									sb.Append(" qal");
									break;
								case "@c":
									sb.Append(" tiphil");
									break;
								case "@h":
									sb.Append(" hiphil");
									break;
								case "@H":
									sb.Append(" hophal");
									break;
								case "@O":
									sb.Append(" polal");
									break;
								case "@t":
									sb.Append(" hithpael");
									break;
								case "@u":
									sb.Append(" hothpaal");
									break;
								case "@P":
									sb.Append(" pual");
									break;
								case "@p":
									sb.Append(" piel");
									break;
								case "@D":
									sb.Append(" hithpeel");
									break;
								case "%e":
									sb.Append(" shaphel");
									break;
								case "%h":
									sb.Append(" haphel");
									break;
								case "%H":
									sb.Append(" hophal");
									break;
								case "%M":
									sb.Append(" hithpaal");
									break;
								case "%v":
									sb.Append(" ishtaphel");
									break;
								case "%p":
									sb.Append(" pael");
									break;
								case "%q":
									sb.Append(" peal");
									break;
								case "%Q":
									sb.Append(" peil");
									break;
								case "%u":
									sb.Append(" hithpeel");
									break;
								case "%c":
									sb.Append(" tiphil");
									break;
								case "%a":
									sb.Append(" aphel");
									break;
								case "%P":
									sb.Append(" ithpaal");
									break;
								case "%t":
									sb.Append(" hishtaphel");
									break;
								case "%i":
									sb.Append(" itpeel");
									break;
							}
							switch (morphcode.Substring(3, 1))
							{
								case "p":
									sb.Append(" perfect");
									break;
								case "i":
									sb.Append(" imperfect");
									break;
								case "v":
									sb.Append(" imperative");
									break;
								case "w":
									sb.Append(" consecutive imperfect");
									break;
								case "q":
									sb.Append(" consecutive perfect");
									break;
								// 'a' and 'c' both produce "infinitive", so the output does not
								// tell these two letters apart.
								case "a":
									sb.Append(" infinitive");
									break;
								case "c":
									sb.Append(" infinitive");
									break;
								case "r":
									sb.Append(" participle");
									break;
								case "s":
									sb.Append(" participle passive");
									break;
								case "u":
									sb.Append(" conjunction+imperfect");
									break;
							}
							// Needs more than four characters, so "V-qp" gets no trailing space,
							// while longer codes get their tail after a space.
							if (morphcode.Length > 4)
							{
								sb.Append(" ");
								sb.Append(morphcode.Substring(4));
							}
							break;
					}
					
				}

				// If the category letter matched nothing, the builder is still empty and an empty
				// string is returned.
				string ret = sb.ToString();
				return ret;
			}
			catch { return morphcode; }
		}
	
		/// <summary>
		/// Accepts a Greek morphology code in one of two formats. Hyphen-separated fields, or a
		/// code containing a keyword category, are handled segment by segment; any other code is
		/// read by fixed positions. Segments are joined with no separator except the " + " added
		/// before each clitic segment.
		/// </summary>
		public string ExpandGrkMorphology( string morphcodes)
		{
			// Any exception, such as from a null argument or an unguarded Substring on a short
			// positional code, makes the method return an empty string rather than the input.
			try
			{
				StringBuilder sb = new StringBuilder();
				// The non-short-circuiting '|' evaluates every Contains call. A code with no
				// hyphen that contains one of these keywords, such as "CONJ", still takes the
				// field-parsing path, where a hyphen-free segment becomes its own type name.
				if (morphcodes.Contains("-") | morphcodes.Contains("CONJ") | morphcodes.Contains("PREP") | morphcodes.Contains("ADV") | morphcodes.Contains("INJ") | morphcodes.Contains("PRT") | morphcodes.Contains("COND"))
				{
					// Spaces are dropped only on this path; the positional path below reads the
					// code with any spaces still in place.
					morphcodes = morphcodes.Replace(" ", "");
					// Putting '#' before every '+' lets the split cut the code into segments while
					// each clitic segment keeps its leading '+'. For example, "V-PAI-3S+P-1AS"
					// becomes "V-PAI-3S" and "+P-1AS".
					morphcodes = morphcodes.Replace("+", "#+"); //IN CASE CLITIC IS PRESENT
					// A '#' already present in the code also splits it. A code that begins with
					// '+' yields an empty first segment, which appends nothing.
					string[] codelist = morphcodes.Split( '#');
					foreach (string morphcode in codelist)
					{
						string preftag = morphcode;
						//DETECT CLITIC STRING
						if (preftag.StartsWith("+")==true)
						{
							// The marker comes before the segment's own words, so the example
							// above reads "Verb Present Active Indicative 3rd Person Singular +
							// Personal pronoun 1st Accusative Singular".
							sb.Append (" + ");
							preftag = preftag.Substring(1);
						}
						// These four fields hold the text before the first hyphen, between the
						// first and second, between the second and third, and after the third.
						// Fields a segment lacks stay empty, and the switches below treat an empty
						// field as matching no case.
						string morphtype = "";
						string morphdetail = "";
						string morphsuffix = "";
						string morphlang = "";
						if (preftag.Contains("-") == true)
						{
							// pos is the first hyphen, and the type is everything before it; it is
							// empty if the segment starts with a hyphen.
							int pos = preftag.IndexOf("-");
							morphtype = preftag.Substring(0, pos);
							// Searching from pos + 1 finds the second hyphen; if there is none,
							// the detail runs to the end of the segment.
							int pos2 = preftag.IndexOf("-", pos + 1);
							if (pos2 < 0)
							{
								morphdetail = preftag.Substring(pos + 1);
							}
							else
							{
								// The length pos2 - pos - 1 takes only the characters between the
								// two hyphens, so two hyphens in a row give an empty detail.
								morphdetail = preftag.Substring(pos + 1, pos2 - pos - 1);
								int pos3 = preftag.IndexOf("-", pos2 + 1);
								{
									if (pos3 < 0)
									{
										morphsuffix = preftag.Substring(pos2 + 1);
									}
									else
									{
										morphsuffix = preftag.Substring(pos2 + 1, pos3 - pos2 - 1);
										// Everything after the third hyphen lands here, including
										// any further hyphens. "N-NSM-P-HEB" gives type "N",
										// detail "NSM", suffix "P" and language "HEB", which
										// produce "Noun Nominative Singular Masculine Individual
										// Hebrew".
										morphlang = preftag.Substring(pos3 + 1);
									}
								}
							}
						}
						else
						{
							// A segment without a hyphen, such as "CONJ", is taken whole as the
							// type, and its other fields stay empty.
							morphtype = preftag;
						}
						// A type not listed here appends nothing, so an unknown segment drops out
						// of the output without an error.
						switch (morphtype)
						{
							// NOUN
							case "N":
								// Case, number and gender come from the first three detail
								// characters and are read only when at least three exist. A
								// shorter detail leaves just "Noun" plus any suffix and language
								// words.
								sb.Append("Noun");
								if (morphdetail.Length >= 3)
								{
									switch (morphdetail.Substring(0, 1))
									{
										case "N":
											sb.Append(" Nominative");
											break;
										case "A":
											sb.Append(" Accusative");
											break;
										case "G":
											sb.Append(" Genitive");
											break;
										case "D":
											sb.Append(" Dative");
											break;
										case "V":
											sb.Append(" Vocative");
											break;
									}
									switch (morphdetail.Substring(1, 1))
									{
										case "S":
											sb.Append(" Singular");
											break;
										case "P":
											sb.Append(" Plural");
											break;
									}
									switch (morphdetail.Substring(2, 1))
									{
										case "M":
											sb.Append(" Masculine");
											break;
										case "F":
											sb.Append(" Feminine");
											break;
										case "N":
											sb.Append(" Neuter");
											break;
									}
								}
								// The suffix is compared as a whole string, so "LG" matches only
								// its own case and never the "L" case.
								switch (morphsuffix)
								{
									case "C":
										sb.Append(" Contracted form");
										break;
									case "L":
										sb.Append(" Location");
										break;
									case "LG":
										sb.Append(" Location Gentilic");
										break;
									case "LI":
										sb.Append(" Indeclinable Letter");
										break;
									case "P":
										sb.Append(" Individual");
										break;
									case "PG":
										sb.Append(" Person Gentilic");
										break;
									case "T":
										sb.Append(" Title");
										break;
									case "ARAM":
										sb.Append(" Transcribed from Aramaic");
										break;
									case "HEB":
										sb.Append(" Transcribed from Hebrew");
										break;
								}
								// The fourth field adds a language word only for these two values;
								// any other value adds nothing.
								switch (morphlang)
								{
									case "ARAM":
										sb.Append(" Aramaic");
										break;
									case "HEB":
										sb.Append(" Hebrew");
										break;
								}
								break;
							//ADJECTIVE
							case "A":
								// Adjectives use the same case, number and gender positions as
								// nouns, but their suffix table differs, and they have no
								// language-field lookup, so a fourth field is ignored.
								sb.Append("Adjective");
								if (morphdetail.Length >= 3)
								{
									switch (morphdetail.Substring(0, 1))
									{
										case "N":
											sb.Append(" Nominative");
											break;
										case "A":
											sb.Append(" Accusative");
											break;
										case "G":
											sb.Append(" Genitive");
											break;
										case "D":
											sb.Append(" Dative");
											break;
										case "V":
											sb.Append(" Vocative");
											break;
									}
									switch (morphdetail.Substring(1, 1))
									{
										case "S":
											sb.Append(" Singular");
											break;
										case "P":
											sb.Append(" Plural");
											break;
									}
									switch (morphdetail.Substring(2, 1))
									{
										case "M":
											sb.Append(" Masculine");
											break;
										case "F":
											sb.Append(" Feminine");
											break;
										case "N":
											sb.Append(" Neuter");
											break;
									}
								}
								switch (morphsuffix)
								{
									case "C":
										sb.Append(" Comparative");
										break;
									case "S":
										sb.Append(" Superlative");
										break;
									case "G":
										sb.Append(" Gentilic");
										break;
									case "L":
										sb.Append(" Location");
										break;
									case "LG":
										sb.Append(" Location Gentilic");
										break;
									case "NUI":
										sb.Append(" Numeral");
										break;
									case "P":
										sb.Append(" Individual");
										break;
									case "PG":
										sb.Append(" Person Gentilic");
										break;
									case "T":
										sb.Append(" Title");
										break;
									case "TG":
										sb.Append(" Title Gentilic");
										break;
								}
								break;
							// VERB
							case "V":
								// The verb detail holds tense, voice and mood. The tense can be
								// one letter or a digit plus a letter, so the split depends on the
								// detail length.
								sb.Append("Verb");
								string tense = "";
								string voice = "";
								string mood = "";
								// A four-character detail takes two characters as tense: "2AAI"
								// splits into "2A", "A", "I" and reads "2nd Aorist Active
								// Indicative". A detail of any length other than three or four
								// leaves all three parts empty, so only "Verb" and the suffix
								// words appear.
								if (morphdetail.Length == 4)
								{
									tense = morphdetail.Substring(0, 2);
									voice = morphdetail.Substring(2, 1);
									mood = morphdetail.Substring(3, 1);
								}
								// A three-character detail such as "PAI" gives tense "P", voice
								// "A" and mood "I": "Present Active Indicative".
								if (morphdetail.Length == 3)
								{
									tense = morphdetail.Substring(0, 1);
									voice = morphdetail.Substring(1, 1);
									mood = morphdetail.Substring(2, 1);
								}

								switch (tense)
								{
									case "P":
										sb.Append(" Present");
										break;
									case "F":
										sb.Append(" Future");
										break;
									case "I":
										sb.Append(" Imperfect");
										break;
									case "A":
										sb.Append(" Aorist");
										break;
									case "R":
										sb.Append(" Perfect");
										break;
									case "L":
										sb.Append(" Pluperfect");
										break;
									case "2P":
										sb.Append(" 2nd Present");
										break;
									case "2F":
										sb.Append(" 2nd Future");
										break;
									case "2A":
										sb.Append(" 2nd Aorist");
										break;
									case "2R":
										sb.Append(" 2nd Perfect");
										break;
									case "2L":
										sb.Append(" 2nd Pluperfect");
										break;
								}
								switch (voice)
								{
									case "A":
										sb.Append(" Active");
										break;
									case "D":
										sb.Append(" Middle Deponent");
										break;
									case "M":
										sb.Append(" Middle");
										break;
									case "O":
										sb.Append(" Passive Deponent");
										break;
									case "P":
										sb.Append(" Passive");
										break;
									case "X":
										sb.Append(" Indefinite voice");
										break;
								}
								switch (mood)
								{
									case "I":
										sb.Append(" Indicative");
										break;
									case "M":
										sb.Append(" Imperative");
										break;
									case "O":
										sb.Append(" Optative");
										break;
									case "P":
										sb.Append(" Participle");
										break;
									case "S":
										sb.Append(" Subjunctive");
										break;
								}
								// A two-character suffix is read as person and number, so
								// "V-PAI-3S" ends with "3rd Person Singular".
								if (morphsuffix.Length == 2)
								{
									switch (morphsuffix.Substring(0, 1))
									{
										case "1":
											sb.Append(" 1st Person");
											break;
										case "2":
											sb.Append(" 2nd Person");
											break;
										case "3":
											sb.Append(" 3rd Person");
											break;
									}
									switch (morphsuffix.Substring(1, 1))
									{
										case "S":
											sb.Append(" Singular");
											break;
										case "P":
											sb.Append(" Plural");
											break;
									}
								}
								// A three-character suffix is read as case, number and gender
								// instead, so "V-PAP-NSM" gives "Verb Present Active Participle
								// Nominative Singular Masculine".
								if (morphsuffix.Length == 3)
								{
									switch (morphsuffix.Substring(0, 1))
									{
										case "N":
											sb.Append(" Nominative");
											break;
										case "A":
											sb.Append(" Accusative");
											break;
										case "G":
											sb.Append(" Genitive");
											break;
										case "D":
											sb.Append(" Dative");
											break;
										case "V":
											sb.Append(" Vocative");
											break;
									}
									switch (morphsuffix.Substring(1, 1))
									{
										case "S":
											sb.Append(" Singular");
											break;
										case "P":
											sb.Append(" Plural");
											break;
									}
									switch (morphsuffix.Substring(2, 1))
									{
										case "M":
											sb.Append(" Masculine");
											break;
										case "F":
											sb.Append(" Feminine");
											break;
										case "N":
											sb.Append(" Neuter");
											break;
									}
								}
								// The fourth field uses a wider table here than in the noun case,
								// mixing language, dialect and form labels; an unlisted value adds
								// nothing.
								switch (morphlang)
								{
									case "ARAM":
										sb.Append(" Aramaic");
										break;
									case "ATT":
										sb.Append(" Attic Greek Form");
										break;
									case "A":
										sb.Append(" Aeloic");
										break;
									case "C":
										sb.Append(" Contracted Form");
										break;
									case "IRR":
										sb.Append(" Irregular or Impure Form");
										break;
									case "T":
										sb.Append(" Transitive");
										break;
								}
								break;
							// ADVERB
							case "ADV":
								// The adverb switch reads only the third field (morphsuffix);
								// whatever stands in the second field is never looked at.
								sb.Append("Adverb");
								switch (morphsuffix)
								{
									case "C":
										sb.Append(" Comparative");
										break;
									case "S":
										sb.Append(" Superlative");
										break;
									case "I":
										sb.Append(" Interrogative");
										break;
									case "ARAM":
										sb.Append(" Aramaic");
										break;
									case "K":
										sb.Append(" or adverb and particle combined Comparative");
										break;
									case "L":
										sb.Append(" or adverb and particle combined Location");
										break;
									case "N":
										sb.Append(" or adverb and particle combined Negative");
										break;
									case "PG":
										sb.Append(" Person Gentilic");
										break;
									case "TG":
										sb.Append(" Title Gentilic");
										break;
								}
								break;
							// CONJUNCTION
							case "CONJ":
								// Conjunction, interjection, preposition and particle each read
								// one qualifier, taken from the second field as a whole string.
								sb.Append("Conjunction");
								switch (morphdetail)
								{
									case "N":
										sb.Append(" Negative");
										break;
								}
								break;
							// CONTRACTED CONJ FORM
							case "COND":
								// This type reads no qualifier, and any further fields are
								// ignored.
								sb.Append("Conjunction Contracted form");
								break;
							// INTERJECTION
							case "INJ":
								sb.Append("Interjection");
								switch (morphdetail)
								{
									case "HEB":
										// This label ends in a space, which carries into the
										// output.
										sb.Append(" Transcribed from Hebrew ");
										break;
								}
								break;
							// PREPOSITION
							case "PREP":
								sb.Append("Preposition");
								switch (morphdetail)
								{
									case "N":
										sb.Append(" Noun");
										break;
								}
								break;
							// PARTICLE
							case "PRT":
								sb.Append("Particle");
								switch (morphdetail)
								{
									case "N":
										sb.Append(" Negative");
										break;
								}
								// Both switches test the same field, so at most one of "Negative"
								// and "Interrogative" is appended.
								switch (morphdetail)
								{
									case "I":
										sb.Append(" Interrogative");
										break;
								}
								break;

							// DEMONSTRATIVE PRONOUN
							case "D":
								// This case and the interrogative, correlative, combined,
								// relative, article and indefinite cases below all use the noun
								// layout: case, number and gender in the first three detail
								// characters, skipped if the detail is shorter.
								sb.Append("Demonstrative pronoun");
								if (morphdetail.Length >= 3)
								{
									switch (morphdetail.Substring(0, 1))
									{
										case "N":
											sb.Append(" Nominative");
											break;
										case "A":
											sb.Append(" Accusative");
											break;
										case "G":
											sb.Append(" Genitive");
											break;
										case "D":
											sb.Append(" Dative");
											break;
										case "V":
											sb.Append(" Vocative");
											break;
									}
									switch (morphdetail.Substring(1, 1))
									{
										case "S":
											sb.Append(" Singular");
											break;
										case "P":
											sb.Append(" Plural");
											break;
									}
									switch (morphdetail.Substring(2, 1))
									{
										case "M":
											sb.Append(" Masculine");
											break;
										case "F":
											sb.Append(" Feminine");
											break;
										case "N":
											sb.Append(" Neuter");
											break;
									}
								}
								break;
							// REFLEXIVE PRONOUN
							case "F":
								// Reflexive pronouns put a person digit in front, so they need
								// four detail characters: "F-3ASM" gives "Reflexive pronoun 3rd
								// Accusative Singular Masculine".
								sb.Append("Reflexive pronoun");
								if (morphdetail.Length >= 4)
								{
									switch (morphdetail.Substring(0, 1))
									{
										case "1":
											sb.Append(" 1st");
											break;
										case "2":
											sb.Append(" 2nd");
											break;
										case "3":
											sb.Append(" 3rd");
											break;
									}
									switch (morphdetail.Substring(1, 1))
									{
										case "N":
											sb.Append(" Nominative");
											break;
										case "A":
											sb.Append(" Accusative");
											break;
										case "G":
											sb.Append(" Genitive");
											break;
										case "D":
											sb.Append(" Dative");
											break;
										case "V":
											sb.Append(" Vocative");
											break;
									}
									switch (morphdetail.Substring(2, 1))
									{
										case "S":
											sb.Append(" Singular");
											break;
										case "P":
											sb.Append(" Plural");
											break;
									}
									switch (morphdetail.Substring(3, 1))
									{
										case "M":
											sb.Append(" Masculine");
											break;
										case "F":
											sb.Append(" Feminine");
											break;
										case "N":
											sb.Append(" Neuter");
											break;
									}
								}
								break;
							// INTERROGATIVE PRONOUN
							case "I":
								sb.Append("Interrrogative pronoun");
								if (morphdetail.Length >= 3)
								{
									switch (morphdetail.Substring(0, 1))
									{
										case "N":
											sb.Append(" Nominative");
											break;
										case "A":
											sb.Append(" Accusative");
											break;
										case "G":
											sb.Append(" Genitive");
											break;
										case "D":
											sb.Append(" Dative");
											break;
										case "V":
											sb.Append(" Vocative");
											break;
									}
									switch (morphdetail.Substring(1, 1))
									{
										case "S":
											sb.Append(" Singular");
											break;
										case "P":
											sb.Append(" Plural");
											break;
									}
									switch (morphdetail.Substring(2, 1))
									{
										case "M":
											sb.Append(" Masculine");
											break;
										case "F":
											sb.Append(" Feminine");
											break;
										case "N":
											sb.Append(" Neuter");
											break;
									}
								}
								break;
							// CORRELATIVE PRONOUN
							case "K":
								sb.Append("Correlative pronoun");
								if (morphdetail.Length >= 3)
								{
									switch (morphdetail.Substring(0, 1))
									{
										case "N":
											sb.Append(" Nominative");
											break;
										case "A":
											sb.Append(" Accusative");
											break;
										case "G":
											sb.Append(" Genitive");
											break;
										case "D":
											sb.Append(" Dative");
											break;
										case "V":
											sb.Append(" Vocative");
											break;
									}
									switch (morphdetail.Substring(1, 1))
									{
										case "S":
											sb.Append(" Singular");
											break;
										case "P":
											sb.Append(" Plural");
											break;
									}
									switch (morphdetail.Substring(2, 1))
									{
										case "M":
											sb.Append(" Masculine");
											break;
										case "F":
											sb.Append(" Feminine");
											break;
										case "N":
											sb.Append(" Neuter");
											break;
									}
								}
								break;
							// PERSONAL
							case "P":
								// Personal pronouns have two layouts, chosen by the first detail
								// character.
								sb.Append("Personal pronoun");
								if (morphdetail.Length >= 3)
								{
									// A leading '1' or '2' means person, case and number, with no
									// gender: "1NS" gives "1st Nominative Singular". Any other
									// first character is read as case, number and gender with no
									// person word, so "GSM" gives "Genitive Singular Masculine".
									if (morphdetail.Substring(0, 1) == "1" | morphdetail.Substring(0, 1) == "2")
									{
										switch (morphdetail.Substring(0, 1))
										{
											case "1":
												sb.Append(" 1st");
												break;
											case "2":
												sb.Append(" 2nd");
												break;
										}
										switch (morphdetail.Substring(1, 1))
										{
											case "N":
												sb.Append(" Nominative");
												break;
											case "A":
												sb.Append(" Accusative");
												break;
											case "G":
												sb.Append(" Genitive");
												break;
											case "D":
												sb.Append(" Dative");
												break;
											case "V":
												sb.Append(" Vocative");
												break;
										}
										switch (morphdetail.Substring(2, 1))
										{
											case "S":
												sb.Append(" Singular");
												break;
											case "P":
												sb.Append(" Plural");
												break;
										}
									}
									else
									{
										switch (morphdetail.Substring(0, 1))
										{
											case "N":
												sb.Append(" Nominative");
												break;
											case "A":
												sb.Append(" Accusative");
												break;
											case "G":
												sb.Append(" Genitive");
												break;
											case "D":
												sb.Append(" Dative");
												break;
											case "V":
												sb.Append(" Vocative");
												break;
										}
										switch (morphdetail.Substring(1, 1))
										{
											case "S":
												sb.Append(" Singular");
												break;
											case "P":
												sb.Append(" Plural");
												break;
										}
										switch (morphdetail.Substring(2, 1))
										{
											case "M":
												sb.Append(" Masculine");
												break;
											case "F":
												sb.Append(" Feminine");
												break;
											case "N":
												sb.Append(" Neuter");
												break;
										}
									}
								}
								break;
							// IR/INTERROGATIVE PRONOUN
							case "Q":
								sb.Append("Correlative or Interrogative pronoun");
								if (morphdetail.Length >= 3)
								{
									switch (morphdetail.Substring(0, 1))
									{
										case "N":
											sb.Append(" Nominative");
											break;
										case "A":
											sb.Append(" Accusative");
											break;
										case "G":
											sb.Append(" Genitive");
											break;
										case "D":
											sb.Append(" Dative");
											break;
										case "V":
											sb.Append(" Vocative");
											break;
									}
									switch (morphdetail.Substring(1, 1))
									{
										case "S":
											sb.Append(" Singular");
											break;
										case "P":
											sb.Append(" Plural");
											break;
									}
									switch (morphdetail.Substring(2, 1))
									{
										case "M":
											sb.Append(" Masculine");
											break;
										case "F":
											sb.Append(" Feminine");
											break;
										case "N":
											sb.Append(" Neuter");
											break;
									}
								}
								break;
							// RELATIVE PRONOUN
							case "R":
								sb.Append("Relative pronoun");
								if (morphdetail.Length >= 3)
								{
									switch (morphdetail.Substring(0, 1))
									{
										case "N":
											sb.Append(" Nominative");
											break;
										case "A":
											sb.Append(" Accusative");
											break;
										case "G":
											sb.Append(" Genitive");
											break;
										case "D":
											sb.Append(" Dative");
											break;
										case "V":
											sb.Append(" Vocative");
											break;
									}
									switch (morphdetail.Substring(1, 1))
									{
										case "S":
											sb.Append(" Singular");
											break;
										case "P":
											sb.Append(" Plural");
											break;
									}
									switch (morphdetail.Substring(2, 1))
									{
										case "M":
											sb.Append(" Masculine");
											break;
										case "F":
											sb.Append(" Feminine");
											break;
										case "N":
											sb.Append(" Neuter");
											break;
									}
								}
								break;
							// POSSESSIVE PRONOUN
							case "S":
								// Possessive pronouns need five detail characters: person, number,
								// case, a second number and gender, with both number positions
								// using the same table. "1SNPM" reads "1st Singular Nominative
								// Plural Masculine"; only persons 1 and 2 are named.
								sb.Append("Possessive pronoun");
								if (morphdetail.Length >= 5)
								{
									switch (morphdetail.Substring(0, 1))
									{
										case "1":
											sb.Append(" 1st");
											break;
										case "2":
											sb.Append(" 2nd");
											break;
									}
									switch (morphdetail.Substring(1, 1))
									{
										case "S":
											sb.Append(" Singular");
											break;
										case "P":
											sb.Append(" Plural");
											break;
									}
									switch (morphdetail.Substring(2, 1))
									{
										case "N":
											sb.Append(" Nominative");
											break;
										case "A":
											sb.Append(" Accusative");
											break;
										case "G":
											sb.Append(" Genitive");
											break;
										case "D":
											sb.Append(" Dative");
											break;
										case "V":
											sb.Append(" Vocative");
											break;
									}
									switch (morphdetail.Substring(3, 1))
									{
										case "S":
											sb.Append(" Singular");
											break;
										case "P":
											sb.Append(" Plural");
											break;
									}
									switch (morphdetail.Substring(4, 1))
									{
										case "M":
											sb.Append(" Masculine");
											break;
										case "F":
											sb.Append(" Feminine");
											break;
										case "N":
											sb.Append(" Neuter");
											break;
									}
								}
								break;
							// ARTICLE
							case "T":
								sb.Append("Definite artice");
								if (morphdetail.Length >= 3)
								{
									switch (morphdetail.Substring(0, 1))
									{
										case "N":
											sb.Append(" Nominative");
											break;
										case "A":
											sb.Append(" Accusative");
											break;
										case "G":
											sb.Append(" Genitive");
											break;
										case "D":
											sb.Append(" Dative");
											break;
										case "V":
											sb.Append(" Vocative");
											break;
									}
									switch (morphdetail.Substring(1, 1))
									{
										case "S":
											sb.Append(" Singular");
											break;
										case "P":
											sb.Append(" Plural");
											break;
									}
									switch (morphdetail.Substring(2, 1))
									{
										case "M":
											sb.Append(" Masculine");
											break;
										case "F":
											sb.Append(" Feminine");
											break;
										case "N":
											sb.Append(" Neuter");
											break;
									}
								}
								break;
							// INDEFINITE PRONOUN
							case "X":
								sb.Append("Indefinite pronoun");
								if (morphdetail.Length >= 3)
								{
									switch (morphdetail.Substring(0, 1))
									{
										case "N":
											sb.Append(" Nominative");
											break;
										case "A":
											sb.Append(" Accusative");
											break;
										case "G":
											sb.Append(" Genitive");
											break;
										case "D":
											sb.Append(" Dative");
											break;
										case "V":
											sb.Append(" Vocative");
											break;
									}
									switch (morphdetail.Substring(1, 1))
									{
										case "S":
											sb.Append(" Singular");
											break;
										case "P":
											sb.Append(" Plural");
											break;
									}
									switch (morphdetail.Substring(2, 1))
									{
										case "M":
											sb.Append(" Masculine");
											break;
										case "F":
											sb.Append(" Feminine");
											break;
										case "N":
											sb.Append(" Neuter");
											break;
									}
								}
								break;
						}
					}
				}
				else
				{
					// ELSE SPECIAL CASE WHERE NO HYPHEN OR CONJ ETC
					switch (morphcodes.Substring(0, 1))
					{
						// This positional path handles codes with no hyphen and no keyword, and
						// only the first character chooses the category. For nouns, indices 1 and
						// 2 are never read; case, number and gender sit at indices 3 to 5 and are
						// read without a guard, so the code needs six characters.
						case "N":
							sb.Append("noun");
							switch (morphcodes.Substring(3, 1))
							{
								case "N":
									sb.Append(" nominative");
									break;
								case "A":
									sb.Append(" accusative");
									break;
								case "G":
									sb.Append(" genitive");
									break;
								case "D":
									sb.Append(" dative");
									break;
								case "V":
									sb.Append(" vocative");
									break;
							}
							switch (morphcodes.Substring(4, 1))
							{
								case "S":
									sb.Append(" sing");
									break;
								case "P":
									sb.Append(" plural");
									break;
							}
							switch (morphcodes.Substring(5, 1))
							{
								case "M":
									sb.Append(" masc");
									break;
								case "F":
									sb.Append(" feminine");
									break;
								case "N":
									sb.Append(" neuter");
									break;
							}
							// True whenever the reads above succeeded, so a six-character code
							// gets a trailing space and an empty tail, while longer codes get the
							// characters from index 6 on.
							if (morphcodes.Length > 5)
							{
								sb.Append(" ");
								sb.Append(morphcodes.Substring(6));
							}
							break;
						// Adjectives use exactly the noun positions. A code that starts with 'A'
						// but contains "ADV" never gets here, because the keyword test sends it
						// down the field path.
						case "A":
							sb.Append("adjective");
							switch (morphcodes.Substring(3, 1))
							{
								case "N":
									sb.Append(" nominative");
									break;
								case "A":
									sb.Append(" accusative");
									break;
								case "G":
									sb.Append(" genitive");
									break;
								case "D":
									sb.Append(" dative");
									break;
								case "V":
									sb.Append(" vocative");
									break;
							}
							switch (morphcodes.Substring(4, 1))
							{
								case "S":
									sb.Append(" sing");
									break;
								case "P":
									sb.Append(" plural");
									break;
							}
							switch (morphcodes.Substring(5, 1))
							{
								case "M":
									sb.Append(" masc");
									break;
								case "F":
									sb.Append(" feminine");
									break;
								case "N":
									sb.Append(" neuter");
									break;
							}
							if (morphcodes.Length > 5)
							{
								sb.Append(" ");
								sb.Append(morphcodes.Substring(6));
							}
							break;
						// Conjunction, particle, number, preposition and adverb copy everything
						// after the first character after a space; a one-character code gives just
						// the bare word.
						case "C":
							sb.Append("conjunction");
							if (morphcodes.Length > 1)
							{
								sb.Append(" ");
								sb.Append(morphcodes.Substring(1));
							}
							break;
						// The pronoun subtype is at index 1 and case, number and gender at 3 to 5,
						// all read without a guard, so a shorter code makes the method return an
						// empty string. No tail is copied.
						case "R":
							sb.Append("pronoun");
							switch (morphcodes.Substring(1, 1))
							{
								case "A":
									sb.Append(" article");
									break;
								case "D":
									sb.Append(" demonstrative");
									break;
								case "I":
									sb.Append(" interrogative/indefinite");
									break;
								case "P":
									sb.Append(" personal/Possessive");
									break;
								case "R":
									sb.Append(" relative");
									break;
								case "X":
									sb.Append(" O(/STIS");
									break;
							}
							switch (morphcodes.Substring(3, 1))
							{
								case "N":
									sb.Append(" nominative");
									break;
								case "A":
									sb.Append(" accusative");
									break;
								case "G":
									sb.Append(" genitive");
									break;
								case "D":
									sb.Append(" dative");
									break;
								case "V":
									sb.Append(" vocative");
									break;
							}
							switch (morphcodes.Substring(4, 1))
							{
								case "S":
									sb.Append(" sing");
									break;
								case "P":
									sb.Append(" plural");
									break;
							}
							switch (morphcodes.Substring(5, 1))
							{
								case "M":
									sb.Append(" masc");
									break;
								case "F":
									sb.Append(" feminine");
									break;
								case "N":
									sb.Append(" neuter");
									break;
							}
							break;
						// Tense, voice and mood sit at indices 3 to 5, and the tail from index 6
						// is appended as for nouns.
						case "V":
							sb.Append("verb");
							switch (morphcodes.Substring(3, 1))
							{
								case "P":
									sb.Append(" present");
									break;
								case "F":
									sb.Append(" future");
									break;
								case "I":
									sb.Append(" imperfect");
									break;
								case "A":
									sb.Append(" aorist");
									break;
								case "X":
									sb.Append(" perfect");
									break;
								case "Y":
									sb.Append(" pluperfect");
									break;
							}
							switch (morphcodes.Substring(4, 1))
							{
								case "A":
									sb.Append(" active");
									break;
								case "M":
									sb.Append(" middle");
									break;
								case "P":
									sb.Append(" passive");
									break;
							}
							switch (morphcodes.Substring(5, 1))
							{
								case "I":
									sb.Append(" indicative");
									break;
								case "D":
									sb.Append(" imperative");
									break;
								case "S":
									sb.Append(" subjunctive");
									break;
								case "O":
									sb.Append(" optative");
									break;
								case "N":
									sb.Append(" infinitive");
									break;
								case "P":
									sb.Append(" participle");
									break;
							}
							if (morphcodes.Length > 5)
							{
								sb.Append(" ");
								sb.Append(morphcodes.Substring(6));
							}
							break;
						case "X":
							sb.Append("particle");
							if (morphcodes.Length > 1)
							{
								sb.Append(" ");
								sb.Append(morphcodes.Substring(1));
							}
							break;
						case "M":
							sb.Append("number");
							if (morphcodes.Length > 1)
							{
								sb.Append(" ");
								sb.Append(morphcodes.Substring(1));
							}
							break;
						case "P":
							sb.Append("preposition");
							if (morphcodes.Length > 1)
							{
								sb.Append(" ");
								sb.Append(morphcodes.Substring(1));
							}
							break;
						case "D":
							sb.Append("adverb");
							if (morphcodes.Length > 1)
							{
								sb.Append(" ");
								sb.Append(morphcodes.Substring(1));
							}
							break;
					}
				}

				// When no branch matched, the builder is empty and the result is an empty string,
				// the same value the catch returns on failure.
				string ret = sb.ToString();
				return ret;
			}
			catch { return ""; }
		}

	}
}
