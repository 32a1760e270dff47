/*
 * Holds a list of Shair in a property named results.
 */
using System.Collections.Generic;

namespace PoetryStandard.PublicClasses.Models
{
    public class ShairRootObject
    {
        public List<Shair> results { get; set; }
    }
}
