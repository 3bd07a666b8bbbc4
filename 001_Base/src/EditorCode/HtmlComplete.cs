/*
 * Finds unbalanced markup tags in a string, then either reports them or patches them.
 * getUnclosedTags scans the text once and returns two TagsList objects: [0] holds end tags with no
 * matching opener and [1] holds openers left unclosed, each with a line label from StringWZ. check
 * turns both lists into numbered error text, and fix wraps the input with the missing tags.
 */
using System;
using System.Text;

namespace Base.EditorCode
{
	/// <summary>
	/// 补齐自定义标签的功能
	/// </summary>
	public class HtmlComplete
	{
		/// <summary>
		/// 未闭合的标签
		/// [0]是少的字符，[1]是多的字符
		/// </summary>
		/// <param name="str"></param>
		/// <returns></returns>
		private static TagsList[] getUnclosedTags(string str)
		{
			StringBuilder builder = new StringBuilder();
			// For "text</p>" index 0 gets "p"; for "<div>text" index 1 gets "div".
			TagsList[] tagsLists = new TagsList[2];
			tagsLists[0] = new TagsList();
			tagsLists[1] = new TagsList();

			char p = ' ', c = ' ';
			int i = 0;
			while(i < str.Length)
			{
				p = str[i++];
				if (p == '<' && i < str.Length)
				{
					p = str[i++];
					if (p == '/' && i < str.Length)//结束标签
					{
						p = str[i++];
						int wz = i;
						while (i < str.Length && p != '>')
						{
							builder.Append(p);
							p = str[i++];
						}
						// An end tag whose trimmed name has no match in the open list, as reported
						// by remove, is recorded as a missing opener.
						if (!tagsLists[1].remove(builder.ToString().Trim()))
						{
							tagsLists[0].add(builder.ToString().Trim(), StringWZ(str, wz));
						}
						builder.Remove(0, builder.Length);
					}
					else//开始标签
					{
						// c trails p by one character, so at '>' it holds the character before it;
						// "<br/>" ends with c == '/' and is treated as self-closing.
						c = p;
						while (
							i < str.Length &&
							p != ' ' &&
							p != '	' &&
							p != '\r' &&
							p != '\n' &&
							p != '>'
							)
						{
							builder.Append(p);
							c = p;
							p = str[i++];
						}
						int wz = i;
						while (i < str.Length && p != '>')
						{
							c = p;
							p = str[i++];
						}
						// An opener is recorded only if a '>' was found, it is not self-closing,
						// and its name as written, without case folding, is not in oneTag.
						if (c != '/' && p == '>' && !oneTag.Contains("|" + builder.ToString().Trim() + "|"))
						{
							tagsLists[1].add(builder.ToString().Trim(), StringWZ(str, wz));
						}
						builder.Remove(0, builder.Length);
					}
				}
			}
			return tagsLists;
		}

		/// <summary>
		/// 文件中的单标签
		/// </summary>
		private static string oneTag = "|img|hr|br|link|meta|";

		/// <summary>
		/// 用来检测是否补齐标签
		/// </summary>
		/// <param name="str"></param>
		/// <param name="errStr"></param>
		/// <returns></returns>
		public static bool check(string str, ref string errStr)
		{
			bool returnbool = true;
			TagsList[] tagsLists = getUnclosedTags(str);
			StringBuilder sober = new StringBuilder();
			StringBuilder bobertwo = new StringBuilder();
			StringBuilder bober = new StringBuilder();
			if (tagsLists[0].Size != 0)
			{
				returnbool = false;
				for (int i = tagsLists[0].Size - 1; i > -1; i--)
				{
					if (oneTag.Contains("|" + tagsLists[0].get(i).ToLower() + "|"))
					{
						sober.Append(tagsLists[0].get(i) + ",");
					}
					else
					{
						bobertwo.Append(tagsLists[0].get(i) + ",");
					}
				}
			}
			for (int i = 0; i < tagsLists[1].Size; i++)
			{
				string _temp = null;
				if ((_temp = tagsLists[1].get(i)) != null)
				{
					if (oneTag.Contains("|" + _temp.ToLower() + "|"))
					{
						sober.Append(_temp + ",");
					}
					else
					{
						bober.Append(_temp + ",");
					}
					returnbool = false;
				}
			}
			// Sections are numbered from 1 in a fixed order: void-tag errors, then missing
			// openers, then missing closers.
			int sXuHao = 1;
			if (sober.Length > 0)
			{
				errStr += sXuHao + "、单标签不合法：" + sober.ToString().TrimEnd(new char[] { ',' }) + "；\r\n";
				sXuHao++;
			}
			if (bobertwo.Length > 0)
			{
				errStr += sXuHao + "、缺少以下开始html标签：" + bobertwo.ToString().TrimEnd(new char[] { ',' }) + "；\r\n";
				sXuHao++;
			}
			if (bober.Length > 0)
			{
				errStr += sXuHao + "、缺少以下结束html标签：" + bober.ToString().TrimEnd(new char[] { ',' }) + "；\r\n";
				sXuHao++;
			}
			return returnbool;
		}

		/// <summary>
		/// 根据参数补齐未闭合标签
		/// </summary>
		/// <param name="str"></param>
		/// <returns></returns>
		public static string fix(string str)
		{
			StringBuilder builder = new StringBuilder();
			TagsList[] tagsLists = getUnclosedTags(str);
			// Both loops run from the last index down, so "<b><i>x" becomes "<b><i>x</i></b>" when
			// get returns tags in the order they were added.
			for (int i = tagsLists[0].Size - 1; i > -1; i--)
			{
				builder.Append("<" + tagsLists[0].get(i) + ">");
			}
			builder.Append(str);
			for (int i = tagsLists[1].Size - 1; i > -1; i--)
			{
				string _temp = null;
				if ((_temp = tagsLists[1].get(i)) != null)
				{
					builder.Append("</" + _temp + ">");
				}
			}
			return builder.ToString();
		}

		/// <summary>
		/// Counts the pieces left when the text before istart is split on each '\r' and '\n'; for
		/// "a\nb" with istart 3 the result is "2行".
		/// </summary>
		private static string StringWZ(string Content, int istart)
		{
			string tempstr = Content.Substring(0, istart);
			int sumrow = tempstr.Split(new char[] { '\r', '\n' }).Length;
			return sumrow.ToString() + "行";
		}
	}
}
