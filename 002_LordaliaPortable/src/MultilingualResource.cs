namespace Lordalia.Portable
{
    public static class MultilingualResource
    {
        /// <summary>
        /// Upper-cases the first letter of each word and leaves the rest as it is, so "cash" and
        /// "credit Card" read "Cash" and "Credit Card", and "CBCredit Card" stays as it is.
        /// </summary>
        public static string ToCamel(string text)
        {
            var words = text.Split(' ');
            for (int i = 0; i < words.Length; i++)
            {
                if (words[i].Length > 0)
                    words[i] = char.ToUpperInvariant(words[i][0]) + words[i].Substring(1);
            }
            return string.Join(" ", words);
        }
    }
}
