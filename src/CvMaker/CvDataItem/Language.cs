/*
 * Plain data for one CV language: its name and a description.
 */
namespace CvDataItem
{
    public class Language
    {
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
