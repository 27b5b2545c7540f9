/*
 * Dialogue track variant that attaches to the director group instead of actor groups.
 */
using Slate.ActionClips;

namespace Slate
{
    
    [AttachableAttribute(typeof(DirectorGroup))]
    public class DirectorDialogueTrack : DialogueTrack
    {

        
    }
}
