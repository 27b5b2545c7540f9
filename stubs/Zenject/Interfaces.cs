// Stand-in for Zenject (DI container): the interfaces a context's kernel runs (Initialize at start, Tick every frame).
namespace Zenject
{
    public interface IInitializable
    {
        void Initialize();
    }

    public interface ITickable
    {
        void Tick();
    }
}
