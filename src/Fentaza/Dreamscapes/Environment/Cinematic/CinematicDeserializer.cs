/*
 * Builds one flat list of timed updatables from a serialized cinematic by pairing each group with
 * every decoration in that group. A cinematic with no groups, or with no decoration in any of its
 * groups, yields an empty list.
 */
using System.Collections.Generic;

namespace Fentaza.Dreamscapes.Environment.Cinematic
{
    /// <summary>
    /// Turns a quest's serialized cinematic into the updatables EnvironmentCinematicPlayer drives, bound to the quest's
    /// decoration objects: each group acts on the decorations whose active quest state is in its group.
    /// </summary>
    public static class CinematicDeserializer
    {
        public static List<IUpdatable> DeserializeToUpdatables(SerializedCinematicData data, IDecorationObject[] decorationObjects)
        {
            var updatables = new List<IUpdatable>();
            foreach (SlateDirectorCutscene.Group group in data.Cinematic.Groups)
            {
                foreach (IDecorationObject decoration in decorationObjects)
                {
                    if (decoration.ActiveQuestState.Group != group.DecorationGroup)
                        continue;

                    // Animations with no animated parameters are skipped, since they would move
                    // nothing.
                    if (group.Animation != null && group.Animation.animatedParameters.Count > 0)
                        updatables.Add(new GameObjectUpdatable(group.Animation, decoration.gameObject, group.StartTime, group.StartTime));
                    // Each matching decoration gets its own particle, placed at the decoration's
                    // position plus the cue's offset: a decoration at (2,0,0) with offset (0,1,0)
                    // spawns it at (2,1,0).
                    foreach (SlateDirectorCutscene.Cue particle in group.Particles)
                        updatables.Add(new ParticleUpdatable(particle.Time, particle.Id, decoration.transform.position + particle.Offset, group.StartTime));
                    foreach (SlateDirectorCutscene.Cue sound in group.Sounds)
                        updatables.Add(new SFXUpdatable(sound.Id, group.StartTime, sound.Time));
                    // Each listed time becomes a signal naming this decoration's ID, and it
                    // carries the group's start time.
                    foreach (float time in group.DecorationChanges)
                        updatables.Add(new DecorationSignalUpdatable(decoration.ID, time, group.StartTime));
                }
            }
            return updatables;
        }
    }
}
