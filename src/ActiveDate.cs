/*
 * Holds a start and end DateTime pair; ToString joins them as "start - end", formatting each date
 * with its default current-culture ToString.
 */
using System;

public class ActiveDate
{
    public DateTime startDate;
    public DateTime endDate;

    public ActiveDate()
    {

    }

    public ActiveDate(DateTime startDate, DateTime endDate)
    {
        this.startDate = startDate;
        this.endDate = endDate;
    }

    public override string ToString()
    {
        return string.Format("{0} - {1}", startDate.ToString(), endDate.ToString());
    }
}
