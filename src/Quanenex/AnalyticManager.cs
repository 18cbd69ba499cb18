/*
 * Empty component deriving from BaseClass, adding no members or behaviour.
 */
using UnityEngine;

namespace Quanenex
{
    public class AnalyticManager : BaseClass
    {
    }
}
