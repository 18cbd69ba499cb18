using UnityEngine;

namespace Quanenex
{
    /// <summary>
    /// Win screen of the tutorial battle: the challenge battle's win screen, whose fixed reward of
    /// 8000 coins and no experience is what a new save starts with.
    /// </summary>
    public class TutorialBattleWinUI : ChallangeBattleWinUI
    {
    }
}
