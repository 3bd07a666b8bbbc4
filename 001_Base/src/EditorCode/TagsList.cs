using System;
using System.Collections.Generic;

namespace Base.EditorCode
{
    /// <summary>
    /// 标签列表，供 HtmlComplete 记录未闭合的标签。
    /// remove 把最后一个同名标签置为 null（位置不变），所以 get 可能返回 null
    /// </summary>
    public class TagsList
    {
        private List<string> tags = new List<string>();
        private List<string> places = new List<string>();

        /// <summary>
        /// 添加标签名及其所在位置（如 "3行"）
        /// </summary>
        public void add(string tag, string place)
        {
            tags.Add(tag);
            places.Add(place);
        }

        /// <summary>
        /// 去掉最后一个同名标签（不区分大小写），找到返回 true
        /// </summary>
        public bool remove(string tag)
        {
            for (int i = tags.Count - 1; i >= 0; i--)
            {
                if (tags[i] != null && tags[i].Equals(tag, StringComparison.OrdinalIgnoreCase))
                {
                    tags[i] = null;
                    places[i] = null;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 第 i 个标签名，已去掉的为 null
        /// </summary>
        public string get(int i)
        {
            return tags[i];
        }

        public int Size
        {
            get { return tags.Count; }
        }
    }
}
