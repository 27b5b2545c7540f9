using System;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// A widget of the home screen, shown until its end date.
    /// </summary>
    public class WidgetViewModelData
    {
        public DateTime endDate;
    }
}
