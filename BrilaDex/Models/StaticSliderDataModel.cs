namespace BrilaDex.Models
{
    /// <summary>
    /// One screen of the start slider.
    /// </summary>
    public class StaticSliderDataModel
    {
        public string Label1 { get; set; }
        public string Label2 { get; set; }
        public string Label3 { get; set; }
        public string ImageSource { get; set; }
    }
}
