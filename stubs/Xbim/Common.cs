// Stand-in for the Xbim IFC library (not the real library): entity base, model interfaces, metadata, written from the program's calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Xbim.Common.Metadata;

namespace Xbim.Common
{
  public delegate void ReportProgressDelegate(int percentProgress, object userState);
  public delegate object PropertyTranformDelegate(ExpressMetaProperty property, object parentObject);
  public enum ProjectUnits { SIUnitsUK }

  public interface IPersistEntity
  {
    int EntityLabel { get; }
    IModel Model { get; }
    ExpressType ExpressType { get; }
  }

  public interface IExpressValueType
  {
    object Value { get; }
    Type UnderlyingSystemType { get; }
  }

  public interface IItemSet<T> : IList<T> { }

  /// <summary>A list attribute of an entity (IFC LIST or SET).</summary>
  public class ItemSet<T> : List<T>, IItemSet<T> { }

  public interface ITransaction : IDisposable
  {
    void Commit();
    void RollBack();
  }

  public interface IEntityCollection : IEnumerable<IPersistEntity>
  {
    int Count { get; }
    IPersistEntity this[int label] { get; }
    T New<T>() where T : class, IPersistEntity, new();
    T New<T>(Action<T> init) where T : class, IPersistEntity, new();
    IEnumerable<T> OfType<T>();
    T FirstOrDefault<T>(Func<T, bool> condition = null);
  }

  public interface IModel
  {
    IEntityCollection Instances { get; }
    ITransaction BeginTransaction(string name = null);
    void Delete(IPersistEntity entity);
    T InsertCopy<T>(T toCopy, XbimInstanceHandleMap mappings, PropertyTranformDelegate propTransform, bool includeInverses, bool keepLabels) where T : IPersistEntity;
  }

  /// <summary>Base of every entity class: label, owning model and the inverse look-ups.</summary>
  public abstract class PersistEntity : IPersistEntity
  {
    public int EntityLabel { get; internal set; }
    public IModel Model { get; internal set; }
    public ExpressType ExpressType => ExpressType.Of(GetType());

    // Inverse relations are found by scanning the model's instances.
    protected IEnumerable<T> Inv<T>(Func<T, bool> test) where T : class
    {
      return Model == null ? Enumerable.Empty<T>() : Model.Instances.OfType<T>().Where(test).ToList();
    }

    public override string ToString() => "#" + EntityLabel + "=" + ExpressType.Name.ToUpperInvariant();
  }

  /// <summary>Maps entities of one model to their copies in another.</summary>
  public class XbimInstanceHandleMap : Dictionary<int, IPersistEntity>
  {
    /// <summary>
    /// In this stub the map is keyed by the source entity's label and holds the copied entity
    /// itself, whereas Xbim's XbimInstanceHandleMap maps one XbimInstanceHandle to another
    /// XbimInstanceHandle.
    /// </summary>
    public IModel FromModel { get; }
    public IModel ToModel { get; }
    public XbimInstanceHandleMap(IModel from, IModel to) { FromModel = from; ToModel = to; }
  }
}

namespace Xbim.Common.Metadata
{
  /// <summary>Marks an explicit IFC attribute and its position in the schema (1-based, base class first).</summary>
  [AttributeUsage(AttributeTargets.Property)]
  public sealed class EntityAttribute : Attribute
  {
    public EntityAttribute(int order) { Order = order; }
    public int Order { get; }
    /// <summary>Redeclared as derived in this entity: written as *.</summary>
    public bool Derived { get; set; }
  }

  /// <summary>Total count of explicit attributes when the class leaves trailing ones out (written as $).</summary>
  [AttributeUsage(AttributeTargets.Class)]
  public sealed class AttributeCountAttribute : Attribute
  {
    public AttributeCountAttribute(int count) { Count = count; }
    public int Count { get; }
  }

  public class ExpressMetaProperty
  {
    public PropertyInfo PropertyInfo { get; internal set; }
    public EntityAttribute EntityAttribute { get; internal set; }
    public string Name => PropertyInfo.Name;
  }

  public class ExpressType
  {
    private static readonly Dictionary<Type, ExpressType> types = new Dictionary<Type, ExpressType>();

    public Type Type { get; private set; }
    public string Name => Type.Name;
    public string ExpressNameUpper => Type.Name.ToUpperInvariant();
    /// <summary>Explicit attributes in schema order.</summary>
    public IList<ExpressMetaProperty> Properties { get; private set; }
    public int AttributeCount { get; private set; }

    public static ExpressType Of(Type t)
    {
      lock (types)
      {
        if (!types.TryGetValue(t, out ExpressType et))
        {
          var props = t.GetProperties(BindingFlags.Public | BindingFlags.Instance)
            .Select(p => new ExpressMetaProperty { PropertyInfo = p, EntityAttribute = p.GetCustomAttribute<EntityAttribute>() })
            .Where(m => m.EntityAttribute != null).OrderBy(m => m.EntityAttribute.Order).ToList();
          int count = props.Count == 0 ? 0 : props.Max(m => m.EntityAttribute.Order);
          var ac = t.GetCustomAttribute<AttributeCountAttribute>(true);
          if (ac != null && ac.Count > count) count = ac.Count;
          et = new ExpressType { Type = t, Properties = props, AttributeCount = count };
          types[t] = et;
        }
        return et;
      }
    }

    public override string ToString() => Name;
  }
}

namespace Xbim.Common.Step21
{
  public enum IfcSchemaVersion { Ifc2X3, Ifc4, Unsupported }

  public class StepFileName
  {
    public string Name { get; set; } = "";
    public string TimeStamp { get; set; } = "";
    public List<string> AuthorName { get; } = new List<string>();
    public List<string> Organization { get; } = new List<string>();
    public string PreprocessorVersion { get; set; } = "";
    public string OriginatingSystem { get; set; } = "";
    public string AuthorizationName { get; set; } = "";
  }

  public class StepFileHeader
  {
    public List<string> FileDescription { get; } = new List<string> { "ViewDefinition [CoordinationView]" };
    public StepFileName FileName { get; } = new StepFileName();
    public List<string> FileSchema { get; } = new List<string>();
  }
}
