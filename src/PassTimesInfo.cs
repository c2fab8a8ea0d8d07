using System;

namespace Model
{
    public class PassTimesInfo
    {
        public int GSId { get; set; }          // gate of the pass
        public int StatusId { get; set; }      // status of the pass
        public DateTime StartTime { get; set; } // when the pass starts
        public DateTime EndTime { get; set; }   // when the pass ends
    }
}
