/*
 * Names a list of Announcement objects as its own type, adding no members.
 */
using System.Collections.Generic;

public class AnnouncementData : List<Announcement>
{

}
