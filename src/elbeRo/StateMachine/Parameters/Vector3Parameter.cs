/*
 * Holds a Vector3 either as a fixed local value or as a link to a shared parameter's Vector3Value,
 * chosen by IsConstant and whether a link is set.
 */
using System;
using UnityEngine;
using elbeRo.StateMachine;

namespace elbeRo.StateMachine.Parameters
{
  [Serializable]
  public sealed class Vector3Parameter : AbstractParameter
  {
    [SerializeField]
    private Vector3 value;

    public Vector3Parameter(Vector3 value)
    {
      this.value = value;
    }

    public Vector3 Value
    {
      get
      {
        if (!IsConstant && parameter)
        {
          return parameter.Vector3Value;
        }

        return value;
      }
      set
      {
        // Writes reach only the linked parameter; a constant or unlinked instance keeps its
        // constructor value.
        if (!IsConstant && parameter)
        {
          parameter.Vector3Value = value;
        }
      }
    }

    /// <summary>
    /// Lets a Vector3 literal be used where a Vector3Parameter is expected by wrapping it as the
    /// local value.
    /// </summary>
    public static implicit operator Vector3Parameter(Vector3 value)
    {
      return new Vector3Parameter(value);
    }

    public static implicit operator Vector3(Vector3Parameter parameter)
    {
      return parameter.Value;
    }

    public override string ToString()
    {
      return Value.ToString();
    }
  }
}
