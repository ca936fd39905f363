/*
 * Pairs a ConditionBase with a LogicalOperator, one of six from And to Xnor.
 */
using System;

namespace ZenvaTix.Events.Conditions
{
    [Serializable]
    public struct ConditionGroupItem
    {
        public ConditionBase Condition;
        public LogicalOperator Operator;
    }
}
