/*
 * Plain data for one CV period entry: name, dates, an ongoing flag and a description.
 */
using System;

namespace CvDataItem
{
    public class Experience
    {
        public string Name { get; set; }
        public DateTime From { get; set; }
        public DateTime To { get; set; }
        public bool StillWorkingStudying { get; set; }
        public string Description { get; set; }
    }
}
