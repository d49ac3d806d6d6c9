/*
 * Plain data for one CV skill: its name and a description.
 */
namespace CvDataItem
{
    public class Skill
    {
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
