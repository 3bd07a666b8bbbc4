/*
 * Turns option settings text into lists of option models. Intelligent.ToModel parses a
 * comma-separated run of JSON objects, and Option.CreateModel parses one option per line.
 * SetRealFieldValue uses both to map stored values to display text.
 */
using System.Collections.Generic;
using System;
using Base.Fun;
using System.Text.RegularExpressions;
namespace Web.UI.Admin.Content.Model_FieldOption
{
    /// <summary>
    /// 智能文本框
    /// </summary>
    public class Intelligent
    {
        public static List<Web.Model.Admin.Content.Model_FieldOption.Intelligent> ToModel(string str)
        {
            List<Web.Model.Admin.Content.Model_FieldOption.Intelligent> _model = new List<Web.Model.Admin.Content.Model_FieldOption.Intelligent>();
            // An empty string gives an empty list. Otherwise the text is wrapped in brackets and
            // parsed as a JSON array.
            if (str.Length > 0)
            {
                _model = JsonHelper.ParseFormJson<List<Web.Model.Admin.Content.Model_FieldOption.Intelligent>>("[" + str + "]");
            }
            return _model;
        }
    }
    /// <summary>
    /// 选项模型
    /// </summary>
    public class Option
    {
        public static List<Web.Model.Admin.Content.Model_FieldOption.Option> CreateModel(string OptionString, ref bool IsGroup)
        {
            IsGroup = false;
            List<Web.Model.Admin.Content.Model_FieldOption.Option> OptionList = new List<Web.Model.Admin.Content.Model_FieldOption.Option>();
            // Lines are split on CR or LF with empty entries removed, so blank lines are skipped.
            string[] arr = OptionString.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < arr.Length; i++)
            {
                if (arr[i].Length > 0)
                {
                    Web.Model.Admin.Content.Model_FieldOption.Option o = new Web.Model.Admin.Content.Model_FieldOption.Option();
                    // A line is text$value=group, value=group, or value. "Red$r=warm" gives Text
                    // Red, Value r, Group warm; "r=warm" gives Text r, Value r, Group warm; "r"
                    // gives Text and Value r.
                    string[] str1Arr = arr[i].Split('$');//文本$选项值= 分组，如：文本$a = b,相当于支持名称自定义
                    string valueItem = "";
                    if (str1Arr.Length == 2)
                    {
                        o.Text = str1Arr[0];
                        valueItem = str1Arr[1];
                    }
                    else
                    {
                        valueItem = str1Arr[0];
                    }
                    string[] str2Arr = valueItem.Split('=');
                    if (str1Arr.Length != 2)
                    {
                        o.Text = str2Arr[0];
                    }

                    if (str2Arr.Length == 2)
                    {
                        o.Value = str2Arr[0];
                        if (!IsGroup)
                        {
                            // IsGroup reports whether any line carried a group.
                            IsGroup = true;
                        }
                        o.Group = str2Arr[1];
                    }
                    else
                    {
                        o.Value = str2Arr[0];
                    }
                    OptionList.Add(o);
                }
            }
            return OptionList;
        }
    }

}
