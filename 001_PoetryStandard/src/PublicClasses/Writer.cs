using static PoetryStandard.PublicClasses.Constants;

namespace PoetryStandard.PublicClasses
{
    /// <summary>
    /// Summary row for one ChoiceOf value, filled by Constants.AllWriters with its names and
    /// approved Shair count.
    /// </summary>
    public class Writer
    {
        public string Name { get; set; }
        public string NameRoman { get; set; }
        public int TotalShairs { get; set; }

    }
}
