using UnityEngine;
using Zenject;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// A level played against the clock: the seconds run while the game is on. Time running out
    /// while the player chooses ends the turn there; during a cascade, the end of the cascade does.
    /// </summary>
    public class TimeAttackRule : GameRule, ITickable
    {
        [Inject] private GameController _gameController;
        [Inject] private GameMechanicController _gameMechanicController;

        public TimeAttackRule(LevelContentData levelContentData)
        {
            currentProgress = levelContentData.timeLimit;
        }

        public void Tick()
        {
            GameState state = _gameController.currentGameState;
            if (!_gameController.gameStarted || currentProgress <= 0 || (state != GameState.ON_PLAYER_CHOOSE && state != GameState.ON_ANIMATION))
            {
                return;
            }
            currentProgress = Mathf.Max(0, currentProgress - Time.deltaTime);
            if (currentProgress <= 0 && state == GameState.ON_PLAYER_CHOOSE)
            {
                _gameMechanicController.CheckGoal();
            }
        }
    }
}
