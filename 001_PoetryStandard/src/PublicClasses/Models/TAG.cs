/*
 * Summary row for one tag, built by Constants.AllTAGs: its name, Roman name and approved Shair
 * count.
 */
namespace PoetryStandard.PublicClasses.Models
{
    public class TAG
    {
        public string Name { get; set; }
        public string NameRoman { get; set; }
        public int TotalShairs { get; set; }
    }
}
