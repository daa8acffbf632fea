/*
 * Holds a Vector2 either as a fixed local value or as a link to a shared parameter's Vector2Value,
 * chosen by IsConstant and whether a link is set.
 */
using System;
using UnityEngine;
using elbeRo.StateMachine;

namespace elbeRo.StateMachine.Parameters
{
  [Serializable]
  public sealed class Vector2Parameter : AbstractParameter
  {
    [SerializeField]
    private Vector2 value;

    public Vector2Parameter(Vector2 value)
    {
      this.value = value;
    }

    public Vector2 Value
    {
      get
      {
        if (!IsConstant && parameter)
        {
          return parameter.Vector2Value;
        }

        return value;
      }
      set
      {
        // Writes reach only the linked parameter; a constant or unlinked instance keeps its
        // constructor value.
        if (!IsConstant && parameter)
        {
          parameter.Vector2Value = value;
        }
      }
    }

    /// <summary>
    /// Lets a Vector2 literal be used where a Vector2Parameter is expected by wrapping it as the
    /// local value.
    /// </summary>
    public static implicit operator Vector2Parameter(Vector2 value)
    {
      return new Vector2Parameter(value);
    }

    public static implicit operator Vector2(Vector2Parameter parameter)
    {
      return parameter.Value;
    }

    public override string ToString()
    {
      return Value.ToString();
    }
  }
}
