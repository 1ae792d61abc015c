// Stand-in for the Xbim IFC library (not the real library): IFC defined value types, written from the program's calls.
using System;
using System.Globalization;
using Xbim.Common;
using Xbim.Ifc4.Interfaces;

namespace Xbim.Ifc4.MeasureResource
{
  public struct IfcLabel : IExpressValueType, IIfcValue
  {
    private readonly string v;
    public IfcLabel(string value) { v = value; }
    public object Value => v;
    public Type UnderlyingSystemType => typeof(string);
    public static implicit operator IfcLabel(string s) => new IfcLabel(s);
    public static implicit operator string(IfcLabel x) => x.v;
    public static bool operator ==(IfcLabel a, IfcLabel b) => a.v == b.v;
    public static bool operator !=(IfcLabel a, IfcLabel b) => a.v != b.v;
    public override bool Equals(object o) => o is IfcLabel x && x.v == v;
    public override int GetHashCode() => v?.GetHashCode() ?? 0;
    public override string ToString() => v ?? "";
  }

  public struct IfcText : IExpressValueType, IIfcValue
  {
    private readonly string v;
    public IfcText(string value) { v = value; }
    public object Value => v;
    public Type UnderlyingSystemType => typeof(string);
    public static implicit operator IfcText(string s) => new IfcText(s);
    public static implicit operator string(IfcText x) => x.v;
    public static bool operator ==(IfcText a, IfcText b) => a.v == b.v;
    public static bool operator !=(IfcText a, IfcText b) => a.v != b.v;
    public override bool Equals(object o) => o is IfcText x && x.v == v;
    public override int GetHashCode() => v?.GetHashCode() ?? 0;
    public override string ToString() => v ?? "";
  }

  public struct IfcIdentifier : IExpressValueType, IIfcValue
  {
    private readonly string v;
    public IfcIdentifier(string value) { v = value; }
    public object Value => v;
    public Type UnderlyingSystemType => typeof(string);
    public static implicit operator IfcIdentifier(string s) => new IfcIdentifier(s);
    public static implicit operator string(IfcIdentifier x) => x.v;
    public static bool operator ==(IfcIdentifier a, IfcIdentifier b) => a.v == b.v;
    public static bool operator !=(IfcIdentifier a, IfcIdentifier b) => a.v != b.v;
    public override bool Equals(object o) => o is IfcIdentifier x && x.v == v;
    public override int GetHashCode() => v?.GetHashCode() ?? 0;
    public override string ToString() => v ?? "";
  }

  public struct IfcPresentableText : IExpressValueType
  {
    private readonly string v;
    public IfcPresentableText(string value) { v = value; }
    public object Value => v;
    public Type UnderlyingSystemType => typeof(string);
    public static implicit operator IfcPresentableText(string s) => new IfcPresentableText(s);
    public static implicit operator string(IfcPresentableText x) => x.v;
    public override string ToString() => v ?? "";
  }

  /// <summary>The 22-character compressed GUID of IFC.</summary>
  public struct IfcGloballyUniqueId : IExpressValueType
  {
    private const string Digits = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz_$";
    private readonly string v;
    public IfcGloballyUniqueId(string value) { v = value; }
    public object Value => v;
    public Type UnderlyingSystemType => typeof(string);
    public static implicit operator IfcGloballyUniqueId(string s) => new IfcGloballyUniqueId(s);
    public static implicit operator string(IfcGloballyUniqueId x) => x.v;
    public override string ToString() => v ?? "";

    /// <summary>A new id: the 128 bits of a GUID as 22 base-64 digits (2 bits, then 21 digits of 6 bits).</summary>
    public static IfcGloballyUniqueId NewId()
    {
      byte[] b = Guid.NewGuid().ToByteArray();
      ulong hi = BitConverter.ToUInt64(b, 0), lo = BitConverter.ToUInt64(b, 8);
      var c = new char[22];
      for (int i = 21; i >= 0; i--) { c[i] = Digits[(int)(lo & 63)]; lo = (lo >> 6) | (hi << 58); hi >>= 6; }
      return new IfcGloballyUniqueId(new string(c));
    }
  }

  public struct IfcReal : IExpressValueType, IIfcValue
  {
    private readonly double v;
    public IfcReal(double value) { v = value; }
    public object Value => v;
    public Type UnderlyingSystemType => typeof(double);
    public static implicit operator IfcReal(double d) => new IfcReal(d);
    public static implicit operator double(IfcReal x) => x.v;
    public override string ToString() => v.ToString(CultureInfo.CurrentCulture);
  }

  public struct IfcLengthMeasure : IExpressValueType, IIfcValue
  {
    private readonly double v;
    public IfcLengthMeasure(double value) { v = value; }
    public object Value => v;
    public Type UnderlyingSystemType => typeof(double);
    public static implicit operator IfcLengthMeasure(double d) => new IfcLengthMeasure(d);
    public static implicit operator double(IfcLengthMeasure x) => x.v;
    public override string ToString() => v.ToString(CultureInfo.CurrentCulture);
  }

  public struct IfcPositiveLengthMeasure : IExpressValueType, IIfcValue
  {
    private readonly double v;
    public IfcPositiveLengthMeasure(double value) { v = value; }
    public object Value => v;
    public Type UnderlyingSystemType => typeof(double);
    public static implicit operator IfcPositiveLengthMeasure(double d) => new IfcPositiveLengthMeasure(d);
    public static implicit operator double(IfcPositiveLengthMeasure x) => x.v;
    public override string ToString() => v.ToString(CultureInfo.CurrentCulture);
  }

  /// <summary>A typed value read from a file whose type has no class here (e.g. IFCAREAMEASURE(12.5)); written back as read.</summary>
  public sealed class IfcTypedValue : IExpressValueType, IIfcValue
  {
    /// <summary>
    /// Xbim has no such class. There, each IFC defined type, such as IfcAreaMeasure, is its own
    /// struct, so this one class stands in for every defined type the stub leaves out.
    /// </summary>
    public IfcTypedValue(string typeName, object value) { TypeName = typeName; Value = value; }
    public string TypeName { get; }
    public object Value { get; }
    public Type UnderlyingSystemType => Value?.GetType() ?? typeof(object);
    public override string ToString() => Convert.ToString(Value, CultureInfo.CurrentCulture);
  }
}

namespace Xbim.Ifc2x3.PresentationDefinitionResource
{
  public struct IfcBoxAlignment : IExpressValueType
  {
    private readonly string v;
    public IfcBoxAlignment(string value) { v = value; }
    public object Value => v;
    public Type UnderlyingSystemType => typeof(string);
    public static implicit operator IfcBoxAlignment(string s) => new IfcBoxAlignment(s);
    public override string ToString() => v ?? "";
  }
}
