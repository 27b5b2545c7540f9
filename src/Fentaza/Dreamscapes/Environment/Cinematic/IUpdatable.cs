namespace Fentaza.Dreamscapes.Environment.Cinematic
{
    /// <summary>
    /// One element of an environment cinematic, driven by EnvironmentCinematicPlayer with the time since the start
    /// (and the time of the frame before) until it finishes.
    /// </summary>
    public interface IUpdatable
    {
        void Update(float currentTime, float previousTime);

        void Finish();
    }
}
