/// <summary>
/// Formats numbers: ConvertGold divides by 1000 per step up to "ab", so 1234567 becomes 1.234567
/// and "1.2M", while a value under 1000 is cut to a whole number; ConvertWeight shows under a ton
/// in kilograms, 0.25 as "250kg", and otherwise uses the gold format plus "t".
/// </summary>
public class ConvertTool : MonoSingleton<ConvertTool>
{
    private static readonly string[] units = { "", "K", "M", "B", "T", "aa", "ab" };

    // 1234 -> "1.2K"
    public string ConvertGold(double gold)
    {
        int unit = 0;
        while (gold >= 1000 && unit < units.Length - 1)
        {
            gold /= 1000;
            unit++;
        }
        return unit == 0 ? ((long)gold).ToString() : gold.ToString("0.#") + units[unit];
    }

    // tons: under a ton in kg
    public string ConvertWeight(double ton)
    {
        if (ton < 1)
            return (ton * 1000).ToString("0.#") + "kg";
        return ConvertGold(ton) + "t";
    }
}
