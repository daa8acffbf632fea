/*
 * Boolean parameter that is never constant and always goes through its linked parameter's
 * BoolValue; with no link it reads as false and ignores writes.
 */
using System;
using UnityEngine;
using elbeRo.StateMachine.Parameters;

namespace elbeRo.StateMachine.Parameters
{

  [Serializable]
  public sealed class TriggerParameter : AbstractParameter
  {
    public TriggerParameter()
    {
      constant = false;
    }

    public bool Value
    {
      get 
      {
        return parameter ? parameter.BoolValue : false;
      }

      set
      {
        if (parameter)
        {
          parameter.BoolValue = value;
        }
      }
    }

    public static implicit operator Boolean(TriggerParameter parameter)
    {
      return parameter.Value;
    }

    public override string ToString()
    {
      return Value.ToString();
    }
  }
}
