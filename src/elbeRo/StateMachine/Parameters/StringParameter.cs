/*
 * Wraps a string that is either a fixed local value or a link to a shared state machine parameter.
 * When not constant and linked, Value reads and writes the linked parameter's StringValue;
 * otherwise it returns the stored string.
 */
using System;
using UnityEngine;
using elbeRo.StateMachine.Parameters;

namespace elbeRo.StateMachine.Parameters
{
  [Serializable]
  public sealed class StringParameter : AbstractParameter
  {
    [SerializeField]
    private String value;

    private StringParameter(String value)
    {
      this.value = value;
    }

    public String Value
    {
      get
      {
        if (!IsConstant && parameter)
        {
          return parameter.StringValue;
        }

        return value;
      }
      // With no link, or when constant, an assignment is dropped and the stored string stays as it
      // was.
      set
      {
        if (!IsConstant && parameter)
        {
          parameter.StringValue = value;
        }
      }
    }

    public static implicit operator StringParameter(String value)
    {
      return new StringParameter(value);
    }

    public static implicit operator String(StringParameter parameter)
    {
      return parameter.Value;
    }

    public override string ToString()
    {
      return Value.ToString();
    }
  }
}
