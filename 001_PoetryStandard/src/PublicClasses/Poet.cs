/*
 * Summary row for one poet, filled by Constants.AllPoets with the poet's names and approved Shair
 * count.
 */
using static PoetryStandard.PublicClasses.Constants;

namespace PoetryStandard.PublicClasses
{
    public class Poet
    {
        public string Name { get; set; }
        public string NameRoman { get; set; }
        public int TotalShairs { get; set; }

    }
}
