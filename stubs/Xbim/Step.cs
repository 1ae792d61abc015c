// Stand-in for the Xbim IFC library (not the real library): IFC STEP (ISO 10303-21) writer and reader over the entity classes' attribute lists.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Xbim.Common;
using Xbim.Common.Metadata;
using Xbim.Common.Step21;
using Xbim.Ifc4.MeasureResource;

namespace Xbim.Ifc
{
  /// <summary>An enumeration value read from a file (.NAME.).</summary>
  internal sealed class StepEnum
  {
    public StepEnum(string name) { Name = name; }
    public string Name { get; }
    public override string ToString() => Name;
  }

  internal static class StepWriter
  {
    public static void Write(IfcStore model, TextWriter w, ReportProgressDelegate progress)
    {
      var h = model.Header;
      var fn = h.FileName;
      w.WriteLine("ISO-10303-21;");
      w.WriteLine("HEADER;");
      w.WriteLine("FILE_DESCRIPTION(" + List(h.FileDescription) + ",'2;1');");
      w.WriteLine("FILE_NAME(" + string.Join(",", Str(fn.Name), Str(DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture)),
        List(fn.AuthorName), List(fn.Organization), Str(fn.PreprocessorVersion), Str(fn.OriginatingSystem), Str(fn.AuthorizationName)) + ");");
      w.WriteLine("FILE_SCHEMA(" + List(h.FileSchema) + ");");
      w.WriteLine("ENDSEC;");
      w.WriteLine();
      w.WriteLine("DATA;");
      int n = 0, count = model.Instances.Count;
      foreach (PersistEntity e in model.Instances)
      {
        var t = e.ExpressType;
        var args = Enumerable.Repeat("$", t.AttributeCount).ToArray();
        foreach (var p in t.Properties)
          args[p.EntityAttribute.Order - 1] = p.EntityAttribute.Derived ? "*" : Value(p.PropertyInfo.GetValue(e), p.PropertyInfo.PropertyType);
        w.WriteLine("#" + e.EntityLabel + "=" + t.ExpressNameUpper + "(" + string.Join(",", args) + ");");
        if (progress != null && ++n % 1000 == 0) progress(n * 100 / count, null);
      }
      w.WriteLine("ENDSEC;");
      w.WriteLine("END-ISO-10303-21;");
      progress?.Invoke(100, null);
    }

    private static string List(IEnumerable<string> items) => "(" + string.Join(",", items.Select(Str)) + ")";

    private static string Value(object v, Type declared)
    {
      declared = Nullable.GetUnderlyingType(declared) ?? declared;
      switch (v)
      {
        case null: return "$";
        case IPersistEntity e: return "#" + e.EntityLabel;
        case string s: return Str(s);
        case bool b: return b ? ".T." : ".F.";
        case Enum en: return "." + en + ".";
        case StepEnum se: return "." + se.Name + ".";
        case double d: return Real(d);
        case int i: return i.ToString(CultureInfo.InvariantCulture);
        case long l: return l.ToString(CultureInfo.InvariantCulture);
        case IfcTypedValue tv: return tv.TypeName + "(" + Value(tv.Value, typeof(object)) + ")";
        case IExpressValueType ev:
          // A value in a select (e.g. a property's nominal value) carries its type name.
          string inner = Value(ev.Value, ev.UnderlyingSystemType);
          return declared == v.GetType() ? inner : v.GetType().Name.ToUpperInvariant() + "(" + inner + ")";
        case IEnumerable list:
          Type item = declared.IsGenericType ? declared.GetGenericArguments()[0] : typeof(object);
          var items = list.Cast<object>().Select(x => Value(x, item)).ToList();
          return items.Count == 0 ? "$" : "(" + string.Join(",", items) + ")";
      }
      return "$";
    }

    private static string Real(double d)
    {
      string s = d.ToString("R", CultureInfo.InvariantCulture);
      int e = s.IndexOf('E');
      if (e < 0) return s.Contains(".") ? s : s + ".";
      return s.Substring(0, e).Contains(".") ? s : s.Insert(e, ".");
    }

    /// <summary>A STEP string: quotes and backslashes doubled, characters outside printable ASCII as \X2\hhhh\X0\.</summary>
    private static string Str(string s)
    {
      if (s == null) return "$";
      var sb = new StringBuilder("'");
      for (int i = 0; i < s.Length; i++)
      {
        char c = s[i];
        if (c == '\'') sb.Append("''");
        else if (c == '\\') sb.Append("\\\\");
        else if (c >= 32 && c < 127) sb.Append(c);
        else
        {
          sb.Append("\\X2\\");
          for (; i < s.Length && (s[i] < 32 || s[i] >= 127); i++) sb.Append(((int)s[i]).ToString("X4"));
          i--;
          sb.Append("\\X0\\");
        }
      }
      return sb.Append('\'').ToString();
    }
  }

  internal static class StepReader
  {
    private sealed class Ref { public int Label; }
    private sealed class Typed { public string Name; public object Value; }
    private sealed class Skip { }

    private static Dictionary<string, Type> entityTypes, valueTypes;

    private static void Types()
    {
      if (entityTypes != null) return;
      var all = typeof(StepReader).Assembly.GetTypes();
      // Only non-abstract classes in Xbim.Ifc2x3 namespaces count as entities, so Read skips
      // records of any other schema's types. Xbim itself also reads IFC4 models.
      entityTypes = all.Where(t => !t.IsAbstract && typeof(PersistEntity).IsAssignableFrom(t) && t.Namespace.StartsWith("Xbim.Ifc2x3."))
        .ToDictionary(t => t.Name.ToUpperInvariant());
      valueTypes = all.Where(t => t.IsValueType && typeof(IExpressValueType).IsAssignableFrom(t))
        .GroupBy(t => t.Name.ToUpperInvariant()).ToDictionary(g => g.Key, g => g.First());
    }

    /// <summary>The file's text: UTF-8 when it decodes as such, otherwise Latin-1.</summary>
    public static string ReadText(string path)
    {
      byte[] bytes = File.ReadAllBytes(path);
      try { return new UTF8Encoding(false, true).GetString(bytes); }
      catch (DecoderFallbackException) { return Encoding.GetEncoding(28591).GetString(bytes); }
    }

    public static void ReadHeader(string path, StepFileHeader header)
    {
      var sb = new StringBuilder();
      using (var r = new StreamReader(path))
        for (string line; (line = r.ReadLine()) != null && !line.TrimStart().StartsWith("DATA;");) sb.AppendLine(line);
      new Parser(sb.ToString()).Header(header);
    }

    public static void Read(IfcStore model, string text, ReportProgressDelegate progress)
    {
      Types();
      var p = new Parser(text);
      p.Header(model.Header);
      var records = new List<Tuple<PersistEntity, List<object>>>();
      var coll = (EntityCollection)model.Instances;
      for (int label; (label = p.NextRecord()) > 0;)
      {
        string name = p.Keyword();
        if (name == null || !entityTypes.TryGetValue(name, out Type t)) { p.SkipRecord(); continue; }
        var args = p.Args();
        var e = (PersistEntity)Activator.CreateInstance(t);
        coll.Add(e, label);
        records.Add(Tuple.Create(e, args));
      }
      int n = 0;
      foreach (var rec in records)
      {
        var e = rec.Item1;
        foreach (var mp in e.ExpressType.Properties)
        {
          int i = mp.EntityAttribute.Order - 1;
          if (mp.EntityAttribute.Derived || i >= rec.Item2.Count) continue;
          var prop = mp.PropertyInfo;
          object raw = rec.Item2[i];
          if (raw is List<object> list && prop.GetValue(e) is IList target)
          {
            Type item = prop.PropertyType.GetGenericArguments()[0];
            target.Clear();
            foreach (object x in list)
            {
              object v = Convert(model, x, item);
              if (v != null) target.Add(v);
            }
          }
          else if (prop.CanWrite)
          {
            object v = Convert(model, raw, prop.PropertyType);
            if (v != null || !prop.PropertyType.IsValueType || Nullable.GetUnderlyingType(prop.PropertyType) != null) prop.SetValue(e, v);
          }
        }
        if (progress != null && ++n % 1000 == 0) progress(n * 100 / records.Count, null);
      }
    }

    // A parsed value as an instance of the declared type, or null when it does not fit.
    private static object Convert(IfcStore model, object raw, Type declared)
    {
      if (raw == null || raw is Skip) return null;
      Type t = Nullable.GetUnderlyingType(declared) ?? declared;
      if (raw is Ref r)
      {
        var e = model.Instances[r.Label];
        return e != null && t.IsInstanceOfType(e) ? e : null;
      }
      object v;
      if (raw is Typed typed)
        v = valueTypes.TryGetValue(typed.Name, out Type vt) ? Convert(model, typed.Value, vt) : new IfcTypedValue(typed.Name, typed.Value is StepEnum se && (se.Name == "T" || se.Name == "F") ? (object)(se.Name == "T") : typed.Value);
      else if (t.IsEnum)
        v = raw is StepEnum en && Enum.IsDefined(t, en.Name) ? Enum.Parse(t, en.Name) : null;
      else if (t == typeof(bool))
        v = raw is StepEnum b && (b.Name == "T" || b.Name == "F") ? (object)(b.Name == "T") : null;
      else if (t == typeof(string))
        v = raw as string;
      else if (t == typeof(double))
        v = raw is double || raw is long ? (object)System.Convert.ToDouble(raw, CultureInfo.InvariantCulture) : null;
      else if (t == typeof(long))
        v = raw is long ? raw : null;
      else if (t.IsValueType && typeof(IExpressValueType).IsAssignableFrom(t))
      {
        object inner = Convert(model, raw, ((IExpressValueType)Activator.CreateInstance(t)).UnderlyingSystemType);
        v = inner == null ? null : Activator.CreateInstance(t, inner);
      }
      else
        v = null;
      return v != null && t.IsInstanceOfType(v) ? v : null;
    }

    private sealed class Parser
    {
      private readonly string s;
      private int i;
      private bool inData;

      public Parser(string text) { s = text; }

      private void Ws()
      {
        while (i < s.Length)
        {
          if (char.IsWhiteSpace(s[i])) i++;
          else if (s[i] == '/' && i + 1 < s.Length && s[i + 1] == '*') { int e = s.IndexOf("*/", i + 2, StringComparison.Ordinal); i = e < 0 ? s.Length : e + 2; }
          else break;
        }
      }

      private bool Is(char c) { Ws(); if (i < s.Length && s[i] == c) { i++; return true; } return false; }

      public string Keyword()
      {
        Ws();
        int b = i;
        while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '-')) i++;
        return i > b ? s.Substring(b, i - b).ToUpperInvariant() : null;
      }

      /// <summary>The header section's FILE_DESCRIPTION, FILE_NAME and FILE_SCHEMA.</summary>
      public void Header(StepFileHeader h)
      {
        int start = s.IndexOf("HEADER;", StringComparison.Ordinal);
        if (start < 0) return;
        i = start + 7;
        for (string kw; (kw = Keyword()) != null && kw != "ENDSEC";)
        {
          var a = Args();
          IEnumerable<string> Strings(int k) => k < a.Count && a[k] is List<object> l ? l.OfType<string>() : Enumerable.Empty<string>();
          string Str(int k) => k < a.Count ? a[k] as string ?? "" : "";
          if (kw == "FILE_DESCRIPTION") { h.FileDescription.Clear(); h.FileDescription.AddRange(Strings(0)); }
          else if (kw == "FILE_SCHEMA") { h.FileSchema.Clear(); h.FileSchema.AddRange(Strings(0)); }
          else if (kw == "FILE_NAME")
          {
            var f = h.FileName;
            f.Name = Str(0); f.TimeStamp = Str(1);
            f.AuthorName.Clear(); f.AuthorName.AddRange(Strings(2));
            f.Organization.Clear(); f.Organization.AddRange(Strings(3));
            f.PreprocessorVersion = Str(4); f.OriginatingSystem = Str(5); f.AuthorizationName = Str(6);
          }
        }
      }

      /// <summary>Moves to the next "#label=" of the data section; 0 at its end.</summary>
      public int NextRecord()
      {
        if (!inData)
        {
          int d = s.IndexOf("DATA;", i, StringComparison.Ordinal);
          if (d < 0) return 0;
          i = d + 5;
          inData = true;
        }
        if (!Is('#')) return 0;
        int b = i;
        while (i < s.Length && char.IsDigit(s[i])) i++;
        int label = int.Parse(s.Substring(b, i - b), CultureInfo.InvariantCulture);
        return Is('=') ? label : 0;
      }

      // Leaves out a record of an unknown type (or a complex one), minding strings.
      public void SkipRecord()
      {
        for (; i < s.Length && s[i] != ';'; i++)
          if (s[i] == '\'')
            for (i++; i < s.Length && (s[i] != '\'' || (i + 1 < s.Length && s[i + 1] == '\'')); i++)
              if (s[i] == '\'') i++;
        i++;
      }

      /// <summary>"(a,b,...)" followed by an optional ';'.</summary>
      public List<object> Args()
      {
        var list = (Is('(') ? ListRest() : new List<object>());
        Is(';');
        return list;
      }

      private List<object> ListRest()
      {
        var list = new List<object>();
        if (Is(')')) return list;
        do list.Add(Value()); while (Is(','));
        Is(')');
        return list;
      }

      private object Value()
      {
        Ws();
        if (i >= s.Length) return null;
        char c = s[i];
        if (c == '$') { i++; return null; }
        if (c == '*') { i++; return new Skip(); }
        if (c == '(') { i++; return ListRest(); }
        if (c == '#') { i++; int b = i; while (i < s.Length && char.IsDigit(s[i])) i++; return new Ref { Label = int.Parse(s.Substring(b, i - b), CultureInfo.InvariantCulture) }; }
        if (c == '\'') return String();
        if (c == '.') { int e = s.IndexOf('.', i + 1); string name = s.Substring(i + 1, e - i - 1); i = e + 1; return new StepEnum(name.Trim()); }
        if (c == '"') { int e = s.IndexOf('"', i + 1); string hex = s.Substring(i + 1, e - i - 1); i = e + 1; return hex; }
        if (char.IsDigit(c) || c == '-' || c == '+')
        {
          int b = i;
          while (i < s.Length && (char.IsDigit(s[i]) || "+-.Ee".IndexOf(s[i]) >= 0)) i++;
          string num = s.Substring(b, i - b);
          if (num.IndexOf('.') < 0 && num.IndexOfAny(new[] { 'E', 'e' }) < 0) return long.Parse(num, CultureInfo.InvariantCulture);
          return double.Parse(num, NumberStyles.Float, CultureInfo.InvariantCulture);
        }
        string kw = Keyword();
        if (kw == null) { i++; return null; }
        var args = Is('(') ? ListRest() : new List<object>();
        return new Typed { Name = kw, Value = args.Count > 0 ? args[0] : null };
      }

      private string String()
      {
        var sb = new StringBuilder();
        // Besides doubled quotes, the loop decodes \\, \X\hh, and \X2\ or \X4\ runs ended by \X0\.
        // It passes over \P?\ page switches, and \S\ always adds 128 to the next character,
        // reading it as ISO 8859-1. ISO 10303-21 instead has \S\ follow the code page last
        // selected.
        for (i++; i < s.Length; i++)
        {
          char c = s[i];
          if (c == '\'')
          {
            if (i + 1 < s.Length && s[i + 1] == '\'') { sb.Append('\''); i++; continue; }
            i++;
            break;
          }
          if (c != '\\') { sb.Append(c); continue; }
          if (Ahead("\\\\")) { sb.Append('\\'); i += 1; }
          else if (Ahead("\\X2\\") || Ahead("\\X4\\"))
          {
            int w = s[i + 2] == '2' ? 4 : 8;
            for (i += 4; i + w <= s.Length && !Ahead("\\X0\\"); i += w)
            {
              int code = int.Parse(s.Substring(i, w), NumberStyles.HexNumber);
              sb.Append(w == 4 ? ((char)code).ToString() : char.ConvertFromUtf32(code));
            }
            i += 3;
          }
          else if (Ahead("\\X\\")) { sb.Append((char)int.Parse(s.Substring(i + 3, 2), NumberStyles.HexNumber)); i += 4; }
          else if (Ahead("\\S\\")) { sb.Append((char)(s[i + 3] + 128)); i += 3; }
          else if (Ahead("\\P") && i + 3 < s.Length && s[i + 3] == '\\') i += 3;
          else sb.Append(c);
        }
        return sb.ToString();
      }

      private bool Ahead(string t) => string.CompareOrdinal(s, i, t, 0, t.Length) == 0;
    }
  }
}
