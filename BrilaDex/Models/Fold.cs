using System.Collections.Generic;

namespace BrilaDex.Models
{
    /// <summary>
    /// A folder of the device's gallery with the paths of its files.
    /// </summary>
    public class Fold
    {
        public string Name { get; set; }
        public List<string> items { get; set; }
    }
}
