/*
 * Lists the AI states and declares the enter, execute and exit calls an AI state provides.
 */
using UnityEngine;

namespace aswangapocalypse
{
    public enum AISTATE { PATROL,SHOOT,RUN,DEAD };
    public interface IAIState
    {
        void OnEnterAI(Transform parent, Transform target);
        void OnExitAI(Transform parent, Transform target);
        void ExecuteAI();
    }
}
