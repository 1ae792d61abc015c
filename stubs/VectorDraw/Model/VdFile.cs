// Stand-in for VectorDraw Professional (not the real library): the stand-in's own plain-text drawing format and the in-process clipboard, written from the program's calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdPrimaries;

namespace VectorDraw.Professional.vdObjects
{
    /// <summary>
    /// The format: a first line "VDSTANDIN 1", then the document as an object. An object is a line "{TypeName", one line per
    /// stored property "Name=t:value", and a line "}". The tag t says the kind of value: s string (\\ \n \r escaped), b bool,
    /// i/h/y/u/l int/short/byte/uint/long, d/f double/float, e enum "Type|Name", p/v/x point/vector/vertex "x y z [bulge]",
    /// P/X point/vertex lists (";" between items), I/D int/double lists, m matrix (16 numbers), B box, c colour (ARGB),
    /// Y bytes (base64), G gradient colours, n null, r a table item by name "Type|Name", o an object that follows, O a plain
    /// object that follows (its public fields and properties), L a list "Type" whose objects follow up to a line "]".
    /// </summary>
    internal static class VdFile
    {
        const string Magic = "VDSTANDIN 1";
        static readonly CultureInfo IC = CultureInfo.InvariantCulture;
        static Dictionary<string, Type> types;
        static Type TypeOf(string name)
        {
            if (types == null)
            {
                var t = new Dictionary<string, Type>();
                foreach (Type x in typeof(VdFile).Assembly.GetTypes())
                    if (!x.IsAbstract && !x.IsGenericTypeDefinition && (typeof(vdBaseObject).IsAssignableFrom(x) || typeof(IvdCollection).IsAssignableFrom(x))) t[x.Name] = x;
                types = t;
            }
            return types.TryGetValue(name, out Type r) ? r : typeof(VdFile).Assembly.GetType(name) ?? Type.GetType(name);
        }

        // ---- writing ----

        internal static void Write(Stream s, vdDocument doc)
        {
            var w = new StreamWriter(s, new UTF8Encoding(false)) { NewLine = "\n" };
            w.WriteLine(Magic);
            WriteObj(w, doc);
            w.Flush();
        }
        static void WriteObj(TextWriter w, vdBaseObject o)
        {
            w.Write('{'); w.WriteLine(o.GetType().Name);
            foreach (var kv in o.P)
            {
                if (kv.Value is vdSelections) continue;
                w.Write(kv.Key); w.Write('=');
                WriteVal(w, kv.Value, o, kv.Key);
            }
            w.WriteLine('}');
        }
        static string Num(double d) => d.ToString("R", IC);
        static string Pt(gPoint p) => Num(p.x) + " " + Num(p.y) + " " + Num(p.z);
        static string Esc(string s) => s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\r", "\\r");
        static void WriteVal(TextWriter w, object v, object owner, string key = null)
        {
            switch (v)
            {
                case null: w.WriteLine("n:"); return;
                case string x: w.WriteLine("s:" + Esc(x)); return;
                case bool x: w.WriteLine(x ? "b:1" : "b:0"); return;
                case int x: w.WriteLine("i:" + x.ToString(IC)); return;
                case short x: w.WriteLine("h:" + x.ToString(IC)); return;
                case byte x: w.WriteLine("y:" + x.ToString(IC)); return;
                case uint x: w.WriteLine("u:" + x.ToString(IC)); return;
                case long x: w.WriteLine("l:" + x.ToString(IC)); return;
                case double x: w.WriteLine("d:" + Num(x)); return;
                case float x: w.WriteLine("f:" + x.ToString("R", IC)); return;
                case Enum x: w.WriteLine("e:" + x.GetType().FullName + "|" + x); return;
                case Color x: w.WriteLine("c:" + x.ToArgb().ToString(IC)); return;
                case Vertex x: w.WriteLine("x:" + Pt(x) + " " + Num(x.Bulge)); return;
                case Vector x: w.WriteLine("v:" + Pt(x)); return;
                case gPoint x: w.WriteLine("p:" + Pt(x)); return;
                case Vertexes x: w.WriteLine("X:" + string.Join(";", x.Select(p => Pt(p) + " " + Num(p.Bulge)))); return;
                case gPoints x: w.WriteLine("P:" + string.Join(";", x.Select(Pt))); return;
                case Int32Array x: w.WriteLine("I:" + string.Join(" ", x.Select(i => i.ToString(IC)))); return;
                case DoubleArray x: w.WriteLine("D:" + string.Join(" ", x.Select(Num))); return;
                case Matrix x: w.WriteLine("m:" + string.Join(" ", Enumerable.Range(0, 16).Select(i => Num(x[i / 4, i % 4])))); return;
                case Box x: w.WriteLine("B:" + (x.IsEmpty ? "" : Pt(x.Min) + " " + Pt(x.Max))); return;
                case byte[] x: w.WriteLine("Y:" + Convert.ToBase64String(x)); return;
                case vdImageBytes x: w.WriteLine("Y:" + Convert.ToBase64String(x.ToArray())); return;
                case ElevatedGradientColors x: w.WriteLine("G:" + string.Join(";", x.Select(k => Num(k.Key) + " " + k.Value.ToArgb().ToString(IC)))); return;
                case IvdTableItem t when !(v is vdLayout && key == nameof(vdDocument.Model)):
                    w.WriteLine("r:" + v.GetType().Name + "|" + Esc(t.Name ?? "")); return;
                case vdBaseObject x: w.WriteLine("o:"); WriteObj(w, x); return;
                case IvdCollection x:
                    w.WriteLine("L:" + v.GetType().Name);
                    foreach (object i in x.Items) if (i is vdBaseObject b) WriteObj(w, b); else if (i is IvdCollection) WriteVal(w, i, v);
                    w.WriteLine(']');
                    return;
                default:
                    Type ty = v.GetType();
                    if (!ty.IsClass || ty.GetConstructor(Type.EmptyTypes) == null) { w.WriteLine("n:"); return; }
                    w.WriteLine("O:" + ty.FullName);
                    foreach (MemberInfo mi in ty.GetMembers(BindingFlags.Public | BindingFlags.Instance))
                    {
                        Type mt = (mi as PropertyInfo)?.PropertyType ?? (mi as FieldInfo)?.FieldType;
                        if (mt == null || !(mt.IsPrimitive || mt.IsEnum || mt == typeof(string))) continue;
                        if (mi is PropertyInfo pi && (!pi.CanRead || !pi.CanWrite || pi.GetIndexParameters().Length > 0)) continue;
                        if (mi is FieldInfo fi && fi.IsInitOnly) continue;
                        w.Write(mi.Name); w.Write('='); WriteVal(w, mi is PropertyInfo p ? p.GetValue(v) : ((FieldInfo)mi).GetValue(v), v);
                    }
                    w.WriteLine('}');
                    return;
            }
        }

        // ---- reading ----

        class Reader
        {
            readonly TextReader r; public readonly List<Tuple<vdBaseObject, string, string, string>> Refs = new List<Tuple<vdBaseObject, string, string, string>>();
            public Reader(TextReader r) { this.r = r; }
            public string Line() => r.ReadLine() ?? throw new InvalidDataException("unexpected end");

            public vdBaseObject Obj(string head, vdBaseObject into = null)
            {
                if (head.Length < 2 || head[0] != '{') throw new InvalidDataException(head);
                vdBaseObject o = into ?? (vdBaseObject)Activator.CreateInstance(TypeOf(head.Substring(1)) ?? throw new InvalidDataException(head), true);
                for (string l = Line(); l != "}"; l = Line())
                {
                    int eq = l.IndexOf('='); string key = l.Substring(0, eq);
                    object v = Val(l.Substring(eq + 1), o, key);
                    if (v == Skip) continue;
                    if (v is vdBaseObject b && (b.owner == null)) b.owner = o;
                    else if (v is IvdCollection c) c.Parent = o;
                    o.P[key] = v;
                }
                return o;
            }
            static readonly object Skip = new object();
            static double D(string s) => double.Parse(s, IC);
            static double[] Ds(string s) => s.Length == 0 ? new double[0] : s.Split(' ').Select(D).ToArray();
            static gPoint Pt(string s) { var d = Ds(s); return new gPoint(d[0], d[1], d[2]); }
            static string Unesc(string s)
            {
                if (s.IndexOf('\\') < 0) return s;
                var b = new StringBuilder();
                for (int i = 0; i < s.Length; i++)
                {
                    if (s[i] != '\\' || i + 1 >= s.Length) { b.Append(s[i]); continue; }
                    char c = s[++i]; b.Append(c == 'n' ? '\n' : c == 'r' ? '\r' : c);
                }
                return b.ToString();
            }
            object Val(string t, object owner, string key)
            {
                string p = t.Substring(2);
                switch (t[0])
                {
                    case 'n': return null;
                    case 's': return Unesc(p);
                    case 'b': return p == "1";
                    case 'i': return int.Parse(p, IC);
                    case 'h': return short.Parse(p, IC);
                    case 'y': return byte.Parse(p, IC);
                    case 'u': return uint.Parse(p, IC);
                    case 'l': return long.Parse(p, IC);
                    case 'd': return D(p);
                    case 'f': return float.Parse(p, IC);
                    case 'e': { int bar = p.LastIndexOf('|'); Type et = TypeOf(p.Substring(0, bar)); return et == null ? Skip : Enum.Parse(et, p.Substring(bar + 1)); }
                    case 'c': return Color.FromArgb(int.Parse(p, IC));
                    case 'x': { var d = Ds(p); return new Vertex(d[0], d[1], d[2], d[3]); }
                    case 'v': return new Vector(Pt(p));
                    case 'p': return Pt(p);
                    case 'X': { var r = new Vertexes(); if (p.Length > 0) foreach (string s in p.Split(';')) { var d = Ds(s); r.Add(new Vertex(d[0], d[1], d[2], d[3])); } return r; }
                    case 'P': { var r = new gPoints(); if (p.Length > 0) foreach (string s in p.Split(';')) r.Add(Pt(s)); return r; }
                    case 'I': return new Int32Array(p.Length == 0 ? new int[0] : p.Split(' ').Select(s => int.Parse(s, IC)));
                    case 'D': return new DoubleArray(Ds(p));
                    case 'm': { var d = Ds(p); var m = new Matrix(); for (int i = 0; i < 16; i++) m[i / 4, i % 4] = d[i]; return m; }
                    case 'B': { var b = new Box(); if (p.Length > 0) { var d = Ds(p); b.AddPoint(new gPoint(d[0], d[1], d[2])); b.AddPoint(new gPoint(d[3], d[4], d[5])); } return b; }
                    case 'Y':
                        {
                            byte[] bytes = Convert.FromBase64String(p);
                            PropertyInfo pi = owner.GetType().GetProperty(key);
                            return pi != null && pi.PropertyType == typeof(vdImageBytes) ? (object)new vdImageBytes(bytes) : bytes;
                        }
                    case 'G':
                        {
                            var g = new ElevatedGradientColors();
                            if (p.Length > 0) foreach (string s in p.Split(';')) { var d = s.Split(' '); g.Add(new ElevatedGradientColors.vdElevatedGradientColorKeyValuePair { Key = D(d[0]), Value = Color.FromArgb(int.Parse(d[1], IC)) }); }
                            return g;
                        }
                    case 'r': { int bar = p.IndexOf('|'); Refs.Add(Tuple.Create((vdBaseObject)owner, key, p.Substring(0, bar), Unesc(p.Substring(bar + 1)))); return null; }
                    case 'o': return Obj(Line());
                    case 'L':
                        {
                            var c = (IvdCollection)Activator.CreateInstance(TypeOf(p), true);
                            for (string l = Line(); l != "]"; l = Line()) c.RawInsert(c.Items.Count, l.StartsWith("L:") ? Val(l, c, "") : Obj(l));
                            return c;
                        }
                    case 'O':
                        {
                            Type ty = TypeOf(p); object o = ty == null ? null : Activator.CreateInstance(ty);
                            for (string l = Line(); l != "}"; l = Line())
                            {
                                int eq = l.IndexOf('='); object v = Val(l.Substring(eq + 1), o, l.Substring(0, eq));
                                string name = l.Substring(0, eq);
                                try { if (ty?.GetProperty(name) is PropertyInfo pi) pi.SetValue(o, v); else ty?.GetField(name)?.SetValue(o, v); } catch (ArgumentException) { }
                            }
                            return o ?? Skip;
                        }
                    default: throw new InvalidDataException(t);
                }
            }
        }

        /// <summary>Reads a drawing into doc (its stored data replaced); false when the text is not this format.</summary>
        internal static bool Read(Stream s, vdDocument doc)
        {
            var tr = new StreamReader(s, Encoding.UTF8);
            if (tr.ReadLine()?.Trim() != Magic) return false;
            var rd = new Reader(tr);
            doc.P.Clear();
            rd.Obj(rd.Line(), doc);
            if (doc.Model != null) { doc.Model.owner = doc; }
            foreach (var f in rd.Refs)
            {
                vdBaseObject target = Find(doc, f.Item3, f.Item4);
                if (target != null) f.Item1.P[f.Item2] = target; else f.Item1.P.Remove(f.Item2);
            }
            SetDoc(doc, doc);
            return true;
        }
        internal static void SetDoc(object o, vdDocument doc)
        {
            if (o is vdBaseObject b) { b.doc = doc; foreach (object v in b.P.Values) if (v is vdBaseObject || v is IvdCollection) if (!(v is IvdTableItem) || (v as vdBaseObject).owner == o) SetDoc(v, doc); }
            else if (o is IvdCollection c) foreach (object i in c.Items) SetDoc(i, doc);
        }
        /// <summary>A table item of the document by its type and name.</summary>
        internal static vdBaseObject Find(vdDocument doc, string type, string name)
        {
            switch (type)
            {
                case nameof(vdLayer): return doc.Layers.FindName(name);
                case nameof(vdLineType): return doc.LineTypes.FindName(name);
                case nameof(vdTextstyle): return doc.TextStyles.FindName(name);
                case nameof(vdDimstyle): return doc.DimStyles.FindName(name);
                case nameof(vdBlock): return doc.Blocks.FindName(name);
                case nameof(vdImageDef): return doc.Images.FindName(name);
                case nameof(vdHatchPattern): return doc.HatchPatterns.FindName(name);
                case nameof(vdMultilineStyle): return doc.MultilineStyles.FindName(name);
                case nameof(vdLayout): return doc.Model != null && doc.Model.Name == name ? doc.Model : doc.LayOuts.FindName(name);
                case nameof(vdSectionClip): foreach (vdLayout l in new[] { doc.Model }.Concat(doc.LayOuts)) { var c = l?.Sections.FindName(name); if (c != null) return c; } return null;
                default: return null;
            }
        }
    }

    /// <summary>The in-process clipboard: copies of figures; pasting puts the tables they use into the target drawing.</summary>
    internal static class vdClipboard
    {
        static List<vdFigure> items = new List<vdFigure>();
        internal static bool HasData => items.Count > 0;
        internal static void Copy(IEnumerable<vdFigure> figures)
        {
            items = new List<vdFigure>();
            foreach (vdFigure f in figures) if (f != null && !f.Deleted) { var c = (vdFigure)vdObjects.Copy.Value(f); c.owner = null; items.Add(c); }
        }
        /// <summary>New copies of the clipboard's figures for the target drawing (not yet added to any layout).</summary>
        internal static vdEntities Paste(vdDocument target)
        {
            var r = new vdEntities();
            foreach (vdFigure f in items) { var c = (vdFigure)vdObjects.Copy.Value(f); c.owner = null; Remap(c, target); r.Add(c); c.owner = null; c.doc = target; }
            return r;
        }
        /// <summary>Points the table items an object uses at the target's items of the same name, copying missing ones there.</summary>
        internal static void Remap(vdBaseObject o, vdDocument target)
        {
            o.doc = target;
            foreach (string k in o.P.Keys.ToList())
            {
                object v = o.P[k];
                if (v is IvdTableItem t && v is vdPrimary pr && pr.Document != target)
                {
                    vdBaseObject have = VdFile.Find(target, v.GetType().Name, t.Name);
                    if (have == null)
                    {
                        if (v is vdBlock blk) have = target.Blocks.InsertCopyOf(blk);
                        else if (!(v is vdLayout))
                        {
                            have = pr.Clone(target); Remap(have, target);
                            switch (have) { case vdLayer x: target.Layers.AddItem(x); break; case vdLineType x: target.LineTypes.AddItem(x); break; case vdTextstyle x: target.TextStyles.AddItem(x); break; case vdDimstyle x: target.DimStyles.AddItem(x); break; case vdImageDef x: target.Images.AddItem(x); break; case vdHatchPattern x: target.HatchPatterns.AddItem(x); break; default: have = null; break; }
                        }
                    }
                    o.P[k] = have;
                }
                else if (v is vdBaseObject b && !(v is IvdTableItem)) Remap(b, target);
                else if (v is IvdCollection c) foreach (object i in c.Items) if (i is vdBaseObject bi && !(i is IvdTableItem)) Remap(bi, target);
            }
        }
    }
}
