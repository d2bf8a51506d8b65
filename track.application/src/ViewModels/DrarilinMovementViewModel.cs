/*
 * Holds one movement record as plain strings for device, card, entry/exit, date and time.
 */
namespace track.application.ViewModels
{
    public class DrarilinMovementViewModel
    {
        public string Device { get; set; }
        public string Card { get; set; }
        public string EntryExit { get; set; }
        public string Date { get; set; }
        public string Time { get; set; }
    }
}
