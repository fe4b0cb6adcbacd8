/*
 * A regex helper that returns a capture group, and two delegate types that carry an amount.
 */
namespace wxprint
{
    static class Utils
    {
        /// <summary>
        /// Builds a new Regex on every call and returns group 1 of the first match only, or an
        /// empty string when nothing matches.
        /// </summary>
        public static string RegMatch(string reg,string s)
        {
            System.Text.RegularExpressions.Regex myReg = new System.Text.RegularExpressions.Regex(reg);
            System.Text.RegularExpressions.Match m = myReg.Match(s);
            string resStr = m.Groups[1].Value;
            return resStr==null?"":resStr;
        }
    }
    public delegate void GetMoneyHandler(object sender,double money);
    public delegate void OnMoneyChanged(object sender, double money);
}
