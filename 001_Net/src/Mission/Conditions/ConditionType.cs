/*
 * Mission condition kinds, plus interfaces for conditions exposing a flag with a callback, or an
 * enumerator-returning Start.
 */
using System;
using System.Collections;

namespace Mission.Conditions {
  public enum ConditionType {
    None,
    OnlyFail,
  }

  public interface IFlagableCondition {
    bool Flag { get; }
    Action OnFlag { get; set; }
  }

  public interface IStartableCondition {
    IEnumerator Start();
  }
}
