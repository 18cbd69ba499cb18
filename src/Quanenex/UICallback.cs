/*
 * Keeps four multicast events for function, start, middle and complete. Each is filled by its
 * Declare or Add method and fired by its matching trigger, which does nothing when no handler is
 * registered. Handlers run in the order added, and adding the same delegate twice makes it run
 * twice.
 */
using UnityEngine;

namespace Quanenex
{
    public class UICallback
    {
        void DeclareFunction(System.Action action)
        {
            FunctionAction += action;
        }
        void AddOnStartAction(System.Action action)
        {
            OnStartAction += action;
        }
        void AddOnMiddleAction(System.Action action)
        {
            OnMiddleAction += action;
        }
        void AddOnCompleteAction(System.Action action)
        {
            OnCompleteAction += action;
        }

        event System.Action FunctionAction;
        event System.Action OnStartAction;
        event System.Action OnMiddleAction;
        event System.Action OnCompleteAction;
        void StartFunction()
        {
            if (FunctionAction != null)
                FunctionAction();
        }
        void onStart()
        {
            if (OnStartAction != null)
                OnStartAction();
        }
        void onMiddle()
        {
            if (OnMiddleAction != null)
                OnMiddleAction();
        }
        void onComplete()
        {
            if (OnCompleteAction != null)
                OnCompleteAction();
        }
    }
}
