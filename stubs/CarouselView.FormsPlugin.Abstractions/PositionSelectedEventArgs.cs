// Stand-in for the CarouselView.FormsPlugin package: the position a carousel moved to.
using System;

namespace CarouselView.FormsPlugin.Abstractions
{
    public class PositionSelectedEventArgs : EventArgs
    {
        public int NewValue { get; set; }
    }
}
