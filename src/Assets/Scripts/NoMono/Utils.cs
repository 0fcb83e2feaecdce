/*
 * Formats an integer by putting a space before its last three digits, e.g. 12345 becomes "12 345".
 */
namespace Assets.Scripts.NoMono
{
    public static class Utils
    {
        public static string OdsazeneTisice(int cislo)
        {
            string finalCislo = cislo.ToString();
            if (finalCislo.Length > 3)
            {
                finalCislo = $"{finalCislo.Substring(0, finalCislo.Length - 3)} {finalCislo.Substring(finalCislo.Length - 3, 3)}";
            }
            return finalCislo;
        }
    }
}
