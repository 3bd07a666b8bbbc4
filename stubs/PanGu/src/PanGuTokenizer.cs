// A small stand-in written for this project for the PanGu Chinese word segmenter and its Lucene tokenizer:
// the words come from Lucene.Net's SmartCn segmenter, and each word's rank follows PanGu's default weights
// (English and whole words 5, single characters and numbers 1; symbols are left out as stop words).
using System.Collections.Generic;
using System.IO;
using Lucene.Net.Analysis.Cn.Smart;
using Lucene.Net.Analysis.TokenAttributes;
using PanGu;

namespace PanGu
{
    public class WordInfo
    {
        public string Word;
        public int Rank;
        public int Position;

        public WordInfo(string word, int position, int rank)
        {
            Word = word;
            Position = position;
            Rank = rank;
        }
    }
}

namespace Lucene.Net.Analysis.PanGu
{
    public class PanGuTokenizer
    {
        public const int BestRank = 5;
        public const int EnglishRank = 5;
        public const int SingleRank = 1;
        public const int NumericRank = 1;

        /// <summary>Splits the text into words, in text order.</summary>
        public ICollection<WordInfo> SegmentToWordInfos(string str)
        {
            List<WordInfo> words = new List<WordInfo>();
            if (string.IsNullOrEmpty(str))
            {
                return words;
            }
            using (HMMChineseTokenizer tokenizer = new HMMChineseTokenizer(new StringReader(str)))
            {
                ICharTermAttribute term = tokenizer.AddAttribute<ICharTermAttribute>();
                IOffsetAttribute offset = tokenizer.AddAttribute<IOffsetAttribute>();
                tokenizer.Reset();
                while (tokenizer.IncrementToken())
                {
                    string word = term.ToString();
                    int rank = Rank(word);
                    if (rank > 0)
                    {
                        words.Add(new WordInfo(word, offset.StartOffset, rank));
                    }
                }
                tokenizer.End();
            }
            return words;
        }

        private static int Rank(string word)
        {
            bool letter = false, digit = false, cjk = false;
            foreach (char c in word)
            {
                if (c >= 0x4E00 && c <= 0x9FFF || c >= 0x3400 && c <= 0x4DBF)
                {
                    cjk = true;
                }
                else if (char.IsDigit(c))
                {
                    digit = true;
                }
                else if (char.IsLetter(c))
                {
                    letter = true;
                }
            }
            if (cjk)
            {
                return word.Length > 1 ? BestRank : SingleRank;
            }
            if (letter)
            {
                return EnglishRank;
            }
            return digit ? NumericRank : 0;
        }
    }
}
