/*
 * Plain result shape pairing a name and description with a count.
 */
namespace Portal.Shared.Core.Models
{
    public class Summary
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public int Count { get; set; }
    }
}
