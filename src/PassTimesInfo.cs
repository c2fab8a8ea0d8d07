using System;

namespace Model
{
    public class PassTimesInfo // one row of PassTimes
    {
        public int GSId { get; set; }
        public int StatusId { get; set; }
        public DateTime StartTime { get; set; } // when the pass starts
        public DateTime EndTime { get; set; }   // when the pass ends
    }
}
