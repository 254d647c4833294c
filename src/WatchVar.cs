/*
 * Named watch variables register themselves with the debug console when constructed, so it can
 * read their current values as objects through GetValue; subclasses hold a float, int or bool.
 */
using System;
using UnityEngine;

// Base class for the Watch Variables
public abstract class WatchVar   
{
  public abstract object GetValue();
  private string _name = "Default WatchVar";
  /// <summary>
  /// Registration uses the name given here; changing Name later does not register again under the
  /// new name.
  /// </summary>
  public WatchVar(string name)
  {
    _name = name;
    DebugConsole.RegisterWatchVar(_name, this);
  }
  public string Name {get{return _name;} set{_name = value;}}
}

// Watch Float
public class WatchFloat : WatchVar  
{
  private float _value;
  public WatchFloat(string name) : base(name) {}
  public float Value {get{return _value;} set{_value = value;}}
  /// <summary>
  /// The float is boxed into a new object on each call; the int and bool versions work the same
  /// way.
  /// </summary>
  public override object GetValue()
  {
    return _value;
  }
}

// Watch Int
public class WatchInt : WatchVar  
{
  private int _value;

  public WatchInt(string name) : base(name) {}

  public int Value 
  {
    get{return _value;} 
    set{_value = value;}
  }

  public override object GetValue()
  {
    return _value;
  }
}

// WatchBool - Watch Boolean
public class WatchBool : WatchVar  
{
  private bool _value;

  public WatchBool(string name) : base(name) {}

  public bool Value 
  {
    get{return _value;} 
    set{_value = value;}
  }

  public override object GetValue()
  {
    return _value;
  }
}
