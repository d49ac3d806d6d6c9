/*
 * Holds a school entry: everything Experience holds plus a degree.
 */
namespace CvDataItem
{
    public class Education : Experience
    {
        public string Degree { get; set; }
    }
}
