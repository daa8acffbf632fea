/*
 * Holds one named state machine parameter as a Unity object. It keeps a serialized default for
 * each supported value kind, plus unserialized runtime values that shadow those defaults in play
 * mode. Outside play mode every value getter returns the default, and only the default, name, hash
 * and type setters are allowed. In play mode the value setters store overrides and the default
 * setters throw. Each runtime getter seeds its override from the default on first read, and the
 * Type field chooses which value the comparisons and ToString use.
 */
using System;
using elbeRo.Graphs;
using elbeRo.StateMachine.Parameters;
using UnityEngine;

namespace elbeRo.StateMachine.Parameters
{
  /// <summary>
  ///   A serialized version of the StateMachineParameter. This is used internal to hold all of the parameters
  ///   and provide default values and current values.
  /// </summary>
  public sealed class SerializedParameter : AbstractGraphObject, IStateMachineParameter
  {
    #region Serialized Fields

    /// <summary>
    /// Numeric key computed from the name with Animator.StringToHash; the Name setter keeps it in
    /// step and OnEnable fills it in when it is still zero.
    /// </summary>
    [SerializeField] private int hash;

    [SerializeField] private bool defaultBoolValue;

    [SerializeField] private int defaultIntValue;

    [SerializeField] private float defaultFloatValue;

    /// <summary>
    /// Starts as an empty string rather than null, so a fresh parameter's StringValue is empty, not
    /// null.
    /// </summary>
    [SerializeField] private string defaultStringValue = String.Empty;

    [SerializeField] private Vector2 defaultVector2Value = Vector2.zero;

    [SerializeField] private Vector3 defaultVector3Value = Vector3.zero;

    [SerializeField] private Quaternion defaultQuaternionValue = Quaternion.identity;

    [SerializeField] private Color defaultColorValue = Color.black;

    [SerializeField] private UnityEngine.Object defaultObjectValue;

    /// <summary>
    /// Selects which of the value pairs below is meaningful; ValueEquals, ValueGreaterThan,
    /// ValueLessThan and ToString all switch on it.
    /// </summary>
    [SerializeField] private ParameterType type = ParameterType.Bool;

    /// <summary>
    /// Owning controller, returned through the Controller property and passed to
    /// OnInvalidateController whenever a default changes.
    /// </summary>
    [SerializeField] public StateMachineController controller;

    [SerializeField] private bool hidden;

    #endregion

    #region Non Serialized Fields

    /// <summary>
    /// Runtime overrides; null means nothing has been read or written yet in play mode, so the
    /// matching getter copies the default in on first access.
    /// </summary>
    private bool? boolValue;

    private int? intValue;

    private float? floatValue;

    /// <summary>
    /// Unlike the nullable fields, emptiness rather than null marks this as unset: the getter
    /// reseeds it from the default whenever it is null or empty.
    /// </summary>
    private String stringValue = null;

    private Vector2? vector2Value;

    private Vector3? vector3Value;

    private Quaternion? quaternionValue;

    private Color? colorValue;

    /// <summary>
    /// Tested with Unity's object truthiness, so a destroyed object counts as unset and the getter
    /// falls back to the default.
    /// </summary>
    private UnityEngine.Object objectValue;

    /// <summary>
    /// Has no serialized default of its own; outside play mode InstanceValue reports
    /// DefaultObjectValue instead.
    /// </summary>
    private object instanceValue;

    #endregion

    #region Public Properties

    public String Name
    {
      get { return name; }
      // Only allowed in the editor while not playing; the hash is recomputed from the new name so
      // lookups by hash keep matching it.
      set
      {
        if (Application.isEditor && !Application.isPlaying)
        {
          name = value;
          hash = Animator.StringToHash(name);
        }
        else
        {
          throw new Exceptions.EditorOnlyException();
        }
      }
    }

    public int Hash
    {
      get { return hash; }
      // Sets the hash independently of the name, so the two need not agree again until Name is
      // next assigned.
      set
      {
        if (Application.isEditor && !Application.isPlaying)
        {
          hash = value;
        }
        else
        {
          throw new Exceptions.EditorOnlyException();
        }
      }
    }

    public bool BoolValue
    {
      // Outside play mode the default is returned and nothing is cached. In play mode the first
      // read copies the default into boolValue, and from then on that stored value is returned;
      // the other typed getters work the same way.
      get
      {
        if (!Application.isPlaying)
        {
          return DefaultBoolValue;
        }

        if (!boolValue.HasValue)
        {
          boolValue = DefaultBoolValue;
        }
        return boolValue.Value;
      }
      // Runtime-only: writing outside play mode throws PlayingOnlyException, so editor code must
      // change DefaultBoolValue instead. The other typed value setters follow the same rule.
      set
      {
        if (Application.isPlaying)
        {
          boolValue = value;
        }
        else
        {
          throw new Exceptions.PlayingOnlyException();
        }
      }
    }

    public int IntValue
    {
      get
      {
        if (!Application.isPlaying)
        {
          return DefaultIntValue;
        }

        if (!intValue.HasValue)
        {
          intValue = DefaultIntValue;
        }
        return intValue.Value;
      }
      set
      {
        if (Application.isPlaying)
        {
          intValue = value;
        }
        else
        {
          throw new Exceptions.PlayingOnlyException();
        }
      }
    }

    public float FloatValue
    {
      get
      {
        if (!Application.isPlaying)
        {
          return DefaultFloatValue;
        }

        if (!floatValue.HasValue)
        {
          floatValue = DefaultFloatValue;
        }
        return floatValue.Value;
      }
      set
      {
        if (Application.isPlaying)
        {
          floatValue = value;
        }
        else
        {
          throw new Exceptions.PlayingOnlyException();
        }
      }
    }

    public String StringValue
    {
      // Because emptiness counts as unset, assigning an empty string at play time reads back as
      // the default, e.g. with default "idle" and value set to "" the getter returns "idle".
      get
      {
        if (!Application.isPlaying)
        {
          return DefaultStringValue;
        }

        if (String.IsNullOrEmpty(stringValue))
        {
          stringValue = DefaultStringValue;
        }
        return stringValue;
      }
      set
      {
        if (Application.isPlaying)
        {
          stringValue = value;
        }
        else
        {
          throw new Exceptions.PlayingOnlyException();
        }
      }
    }

    public Vector2 Vector2Value
    {
      get
      {
        if (!Application.isPlaying)
        {
          return DefaultVector2Value;
        }

        if (!vector2Value.HasValue)
        {
          vector2Value = DefaultVector2Value;
        }
        return vector2Value.Value;
      }
      set
      {
        if (Application.isPlaying)
        {
          vector2Value = value;
        }
        else
        {
          throw new Exceptions.PlayingOnlyException();
        }
      }
    }

    public Vector3 Vector3Value
    {
      get
      {
        if (!Application.isPlaying)
        {
          return DefaultVector3Value;
        }

        if (!vector3Value.HasValue)
        {
          vector3Value = DefaultVector3Value;
        }

        return vector3Value.Value;
      }
      set
      {
        if (Application.isPlaying)
        {
          vector3Value = value;
        }
        else
        {
          throw new Exceptions.PlayingOnlyException();
        }
      }
    }

    public Quaternion QuaternionValue
    {
      get
      {
        if (!Application.isPlaying)
        {
          return DefaultQuaternionValue;
        }

        if (!quaternionValue.HasValue)
        {
          quaternionValue = DefaultQuaternionValue;
        }
        return quaternionValue.Value;
      }
      set
      {
        if (Application.isPlaying)
        {
          quaternionValue = value;
        }
        else
        {
          throw new Exceptions.PlayingOnlyException();
        }
      }
    }

    public Color ColorValue
    {
      get
      {
        if (!Application.isPlaying)
        {
          return DefaultColorValue;
        }

        if (!colorValue.HasValue)
        {
          colorValue = DefaultColorValue;
        }
        return colorValue.Value;
      }
      set
      {
        if (Application.isPlaying)
        {
          colorValue = value;
        }
        else
        {
          throw new Exceptions.PlayingOnlyException();
        }
      }
    }

    public UnityEngine.Object ObjectValue
    {
      // A null or destroyed runtime object falls back to DefaultObjectValue on every read, not
      // just the first.
      get
      {
        if (!Application.isPlaying)
        {
          return DefaultObjectValue;
        }

        if (!objectValue)
        {
          objectValue = DefaultObjectValue;
        }
        return objectValue;
      }
      set
      {
        if (Application.isPlaying)
        {
          objectValue = value;
        }
        else
        {
          throw new Exceptions.PlayingOnlyException();
        }
      }
    }

    public object InstanceValue
    {
      get
      {
        // No lazy seeding here: in play mode the raw instanceValue is returned, which stays null
        // until set or initialized from a record.
        return Application.isPlaying ? instanceValue : DefaultObjectValue;
      }
      set
      {
        if (Application.isPlaying)
        {
          instanceValue = value;
        }
        else
        {
          throw new Exceptions.PlayingOnlyException();
        }
      }
    }

    public bool Hidden
    {
      get { return hidden; }
    }

    public override IGraphController Controller
    {
      get { return controller; }
    }

    /// <summary>
    /// Editor-only, like Name; changing the type leaves every stored value untouched and only
    /// changes which one is read.
    /// </summary>
    public ParameterType Type
    {
      get { return type; }
      set
      {
        if (Application.isEditor && !Application.isPlaying)
        {
          type = value;
        }
        else
        {
          throw new Exceptions.EditorOnlyException();
        }
      }
    }

    public Vector2 DefaultVector2Value
    {
      get { return defaultVector2Value; }
      // Default setters are allowed whenever the game is not playing and always ask the controller
      // to invalidate afterward; every Default*Value property repeats this pattern.
      set
      {
        if (!Application.isPlaying)
        {
          defaultVector2Value = value;
          StateMachineController.OnInvalidateController(Controller as StateMachineController);
        }
        else
        {
          throw new Exceptions.EditorOnlyException();
        }
      }
    }

    public Vector3 DefaultVector3Value
    {
      get { return defaultVector3Value; }
      set
      {
        if (!Application.isPlaying)
        {
          defaultVector3Value = value;
          StateMachineController.OnInvalidateController(Controller as StateMachineController);
        }
        else
        {
          throw new Exceptions.EditorOnlyException();
        }
      }
    }

    public Quaternion DefaultQuaternionValue
    {
      get { return defaultQuaternionValue; }
      set
      {
        if (!Application.isPlaying)
        {
          defaultQuaternionValue = value;
          StateMachineController.OnInvalidateController(Controller as StateMachineController);
        }
        else
        {
          throw new Exceptions.EditorOnlyException();
        }
      }
    }

    public Color DefaultColorValue
    {
      get { return defaultColorValue; }
      set
      {
        if (!Application.isPlaying)
        {
          defaultColorValue = value;
          StateMachineController.OnInvalidateController(Controller as StateMachineController);
        }
        else
        {
          throw new Exceptions.EditorOnlyException();
        }
      }
    }

    public UnityEngine.Object DefaultObjectValue
    {
      get { return defaultObjectValue; }
      set
      {
        if (!Application.isPlaying)
        {
          defaultObjectValue = value;
          StateMachineController.OnInvalidateController(Controller as StateMachineController);
        }
        else
        {
          throw new Exceptions.EditorOnlyException();
        }
      }
    }

    public bool DefaultBoolValue
    {
      get { return defaultBoolValue; }
      set
      {
        if (!Application.isPlaying)
        {
          defaultBoolValue = value;
          StateMachineController.OnInvalidateController(Controller as StateMachineController);
        }
        else
        {
          throw new Exceptions.EditorOnlyException();
        }
      }
    }

    public int DefaultIntValue
    {
      get { return defaultIntValue; }
      set
      {
        if (!Application.isPlaying)
        {
          defaultIntValue = value;
          StateMachineController.OnInvalidateController(Controller as StateMachineController);
        }
        else
        {
          throw new Exceptions.EditorOnlyException();
        }
      }
    }

    public float DefaultFloatValue
    {
      get { return defaultFloatValue; }
      set
      {
        if (!Application.isPlaying)
        {
          defaultFloatValue = value;
          StateMachineController.OnInvalidateController(Controller as StateMachineController);
        }
        else
        {
          throw new Exceptions.EditorOnlyException();
        }
      }
    }

    public String DefaultStringValue
    {
      get { return defaultStringValue; }
      set
      {
        if (!Application.isPlaying)
        {
          defaultStringValue = value;
          StateMachineController.OnInvalidateController(Controller as StateMachineController);
        }
        else
        {
          throw new Exceptions.EditorOnlyException();
        }
      }
    }

    #endregion

    #region Variable Initialization

    /// <summary>
    /// Hides the asset from the hierarchy view and derives the hash from the name when none was
    /// stored, e.g. a parameter loaded with hash 0 gets Animator.StringToHash(name).
    /// </summary>
    protected override void OnEnable()
    {
      base.OnEnable();

      hideFlags = HideFlags.HideInHierarchy;

      if (hash == 0)
      {
        hash = Animator.StringToHash(name);
      }
    }

    /// <summary>
    /// Seeds the runtime override for the record's type only, leaving the others null so they still
    /// seed from defaults. Trigger shares boolValue with Bool, and GameObject and Object share
    /// objectValue; a type not listed changes nothing. Fields are written directly, bypassing the
    /// play-mode check in the setters.
    /// </summary>
    public void InitializeFromRecord(LightweightParameterRecord record)
    {
      switch (record.type)
      {
        case ParameterType.Bool:
          boolValue = record.AsBool();
          break;
        case ParameterType.Color:
          colorValue = record.AsColour();
          break;
        case ParameterType.Float:
          floatValue = record.AsFloat();
          break;
        case ParameterType.GameObject:
          objectValue = record.AsGameObject();
          break;
        case ParameterType.Object:
          objectValue = record.AsObject();
          break;
        case ParameterType.Instance:
          instanceValue = record.AsInstance();
          break;
        case ParameterType.Int:
          intValue = record.AsInt();
          break;
        case ParameterType.Quaternion:
          quaternionValue = record.AsQuat();
          break;
        case ParameterType.String:
          stringValue = record.AsString();
          break;
        case ParameterType.Trigger:
          boolValue = record.AsTrigger();
          break;
        case ParameterType.Vector2:
          vector2Value = record.AsVec2();
          break;
        case ParameterType.Vector3:
          vector3Value = record.AsVec3();
          break;
      }
    }

    /// <summary>
    /// Copies the nine default values by field assignment, so unlike the Default*Value setters it
    /// neither checks play mode nor calls OnInvalidateController. Type, name and hash are not
    /// copied.
    /// </summary>
    public void InitializeDefaultValuesFromParameter(IStateMachineParameter parameter)
    {
      defaultBoolValue = parameter.DefaultBoolValue;
      defaultIntValue = parameter.DefaultIntValue;
      defaultFloatValue = parameter.DefaultFloatValue;
      defaultStringValue = parameter.DefaultStringValue;
      defaultVector2Value = parameter.DefaultVector2Value;
      defaultVector3Value = parameter.DefaultVector3Value;
      defaultQuaternionValue = parameter.DefaultQuaternionValue;
      defaultColorValue = parameter.DefaultColorValue;
      defaultObjectValue = parameter.DefaultObjectValue;
    }

    #endregion

    #region Operator Methods

    /// <summary>
    /// Returns false for a null argument or different types; otherwise compares only the value that
    /// Type selects, read through the getters so runtime overrides win in play mode.
    /// </summary>
    public bool ValueEquals(IStateMachineParameter rhs)
    {
      if (rhs == null || Type != rhs.Type)
      {
        return false;
      }

      switch (Type)
      {
        case ParameterType.Int:
          return IntValue == rhs.IntValue;
        case ParameterType.Float:
          return FloatValue == rhs.FloatValue;
        case ParameterType.Bool:
        case ParameterType.Trigger:
          return BoolValue == rhs.BoolValue;
        case ParameterType.String:
          return StringValue == rhs.StringValue;
        case ParameterType.Object:
        case ParameterType.GameObject:
          return ObjectValue == rhs.ObjectValue;
        case ParameterType.Vector2:
          return Vector2Value == rhs.Vector2Value;
        case ParameterType.Vector3:
          return Vector3Value == rhs.Vector3Value;
        case ParameterType.Quaternion:
          // Equals compares the four components exactly, whereas Quaternion's == operator accepts
          // nearly equal rotations.
          return QuaternionValue.Equals(rhs.QuaternionValue);
        case ParameterType.Instance:
          // Both sides are typed object, so this is reference equality and two separately boxed
          // equal value types compare unequal.
          return InstanceValue == rhs.InstanceValue;
        case ParameterType.Color:
          return ColorValue == rhs.ColorValue;
        default:
          return false;
      }
    }

    public bool ValueGreaterThan(IStateMachineParameter rhs)
    {
      // && binds tighter than ||, so this rejects null, mismatched types and any type other than
      // Int or Float. For example, two Bool parameters give false, while Int 5 versus Int 3 gives
      // true.
      if (rhs == null || Type != rhs.Type || Type != ParameterType.Int && Type != ParameterType.Float)
      {
        return false;
      }

      return Type == ParameterType.Int ? IntValue > rhs.IntValue : FloatValue > rhs.FloatValue;
    }

    public bool ValueLessThan(IStateMachineParameter rhs)
    {
      // Same guard as ValueGreaterThan; Float 1.5 versus 2.0 returns true, and both methods return
      // false for equal values.
      if (rhs == null || Type != rhs.Type || Type != ParameterType.Int && Type != ParameterType.Float)
      {
        return false;
      }

      return Type == ParameterType.Int ? IntValue < rhs.IntValue : FloatValue < rhs.FloatValue;
    }

    #endregion

    #region Object Overrides Methods

    /// <summary>
    /// Formats the value Type selects through the same getters, so it shows the default outside
    /// play mode and the runtime value during play. Object, GameObject and Instance go through
    /// Convert.ToString, which gives an empty string for null.
    /// </summary>
    public override string ToString()
    {
      switch (Type)
      {
        case ParameterType.Bool:
          return BoolValue.ToString();
        case ParameterType.Int:
          return IntValue.ToString();
        case ParameterType.Float:
          return FloatValue.ToString();
        case ParameterType.String:
          return StringValue.ToString();
        case ParameterType.Vector2:
          return Vector2Value.ToString();
        case ParameterType.Vector3:
          return Vector3Value.ToString();
        case ParameterType.Quaternion:
          return QuaternionValue.ToString();
        case ParameterType.Object:
          return Convert.ToString(ObjectValue);
        case ParameterType.GameObject:
          return Convert.ToString(ObjectValue);
        case ParameterType.Instance:
          return Convert.ToString(InstanceValue);
        case ParameterType.Color:
          return ColorValue.ToString();
        case ParameterType.Trigger:
          return BoolValue.ToString();
        default:
          return base.ToString();
      }
    }

    #endregion
  }
}
