// Stand-in for the Xbim IFC library (not the real library): the in-memory IFC model (IfcStore), written from the program's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xbim.Common;
using Xbim.Common.Metadata;
using Xbim.Common.Step21;
using Xbim.Ifc2x3.ActorResource;
using Xbim.Ifc2x3.Kernel;
using Xbim.Ifc2x3.UtilityResource;
using Xbim.IO;

namespace Xbim.IO
{
  public enum IfcStorageType { Ifc, IfcXml, IfcZip }
}

namespace Xbim.Ifc
{
  public enum XbimStoreType { InMemoryModel, EsentDatabase }

  public class XbimEditorCredentials
  {
    public string ApplicationDevelopersName { get; set; }
    public string ApplicationFullName { get; set; }
    public string ApplicationIdentifier { get; set; }
    public string ApplicationVersion { get; set; }
    public string EditorsFamilyName { get; set; }
    public string EditorsGivenName { get; set; }
    public string EditorsOrganisationName { get; set; }
  }

  /// <summary>An IFC2x3 model held in memory; read from and saved to IFC STEP files (.ifc).</summary>
  public class IfcStore : IModel, IDisposable
  {
    private readonly EntityCollection instances;
    private XbimEditorCredentials credentials;
    private IfcOwnerHistory ownerHistory;

    private IfcStore(XbimEditorCredentials editor)
    {
      instances = new EntityCollection(this);
      credentials = editor;
      Header.FileSchema.Add("IFC2X3");
    }

    public IEntityCollection Instances => instances;
    public IfcSchemaVersion IfcSchemaVersion => IfcSchemaVersion.Ifc2X3;
    public string FileName { get; private set; }
    public StepFileHeader Header { get; } = new StepFileHeader();

    /// <summary>
    /// storageType is ignored in this stub, which always builds an in-memory model; Xbim's IfcStore
    /// uses a database store when EsentDatabase is asked for.
    /// </summary>
    public static IfcStore Create(XbimEditorCredentials editorDetails, IfcSchemaVersion ifcVersion, XbimStoreType storageType)
    {
      // IFC4 is refused here, while Xbim's IfcStore.Create also makes IFC4 models.
      if (ifcVersion != IfcSchemaVersion.Ifc2X3) throw new NotSupportedException("Only IFC2x3 models are supported.");
      return new IfcStore(editorDetails);
    }

    public static IfcStore Create(IfcSchemaVersion ifcVersion, XbimStoreType storageType) => Create(null, ifcVersion, storageType);

    /// <summary>Reads an IFC2x3 STEP file. Entity types without a class here are left out.</summary>
    public static IfcStore Open(string path, XbimEditorCredentials editorDetails = null, double ifcDatabaseSizeThreshHold = -1, ReportProgressDelegate progDelegate = null)
    {
      GetIfcSchemaVersion(path, out string schema);
      // An IFC4 file throws NotSupportedException in this stub; Xbim opens IFC4 files too.
      if (!string.Equals(schema, "IFC2X3", StringComparison.OrdinalIgnoreCase))
        throw new NotSupportedException("IFC schema " + schema + " is not supported, only IFC2X3 files.");
      var model = new IfcStore(editorDetails);
      StepReader.Read(model, StepReader.ReadText(path), progDelegate);
      model.ownerHistory = model.instances.OfType<IfcOwnerHistory>().FirstOrDefault();
      model.FileName = path;
      return model;
    }

    /// <summary>The schema named in the file header (e.g. "IFC2X3", "IFC4").</summary>
    public static IfcSchemaVersion GetIfcSchemaVersion(string path, out string schema)
    {
      var header = new StepFileHeader();
      StepReader.ReadHeader(path, header);
      schema = header.FileSchema.FirstOrDefault() ?? "";
      string s = schema.ToUpperInvariant();
      return s == "IFC2X3" ? IfcSchemaVersion.Ifc2X3 : s.StartsWith("IFC4") ? IfcSchemaVersion.Ifc4 : IfcSchemaVersion.Unsupported;
    }

    /// <summary>Changes take effect at once; Commit ends the transaction (there is no roll-back of changes).</summary>
    public ITransaction BeginTransaction(string name = null) => new Transaction();

    public void SaveAs(string fileName, IfcStorageType? format = null, ReportProgressDelegate progDelegate = null)
    {
      string ext = Path.GetExtension(fileName).ToLowerInvariant();
      // ifcXML and ifcZIP output throws here; Xbim's SaveAs writes both formats.
      if (format == IfcStorageType.IfcXml || format == IfcStorageType.IfcZip || (format == null && (ext == ".ifcxml" || ext == ".ifczip")))
        throw new NotSupportedException("Only IFC STEP files (.ifc) can be written.");
      if (string.IsNullOrEmpty(Header.FileName.Name)) Header.FileName.Name = Path.GetFileName(fileName);
      using (var w = new StreamWriter(fileName, false, new System.Text.UTF8Encoding(false)))
        StepWriter.Write(this, w, progDelegate);
      FileName = fileName;
    }

    /// <summary>Removes the entity and every reference to it from the other entities.</summary>
    public void Delete(IPersistEntity entity)
    {
      if (entity == null || !instances.Remove(entity)) return;
      foreach (PersistEntity e in instances)
        foreach (var p in e.ExpressType.Properties)
        {
          object v = p.PropertyInfo.GetValue(e);
          if (v == entity && p.PropertyInfo.CanWrite) p.PropertyInfo.SetValue(e, null);
          else if (v is IList list && !(v is string)) while (list.Contains(entity)) list.Remove(entity);
        }
    }

    /// <summary>Copies an entity and the entities its explicit attributes reach (inverse relations are not followed).</summary>
    public T InsertCopy<T>(T toCopy, XbimInstanceHandleMap mappings, PropertyTranformDelegate propTransform, bool includeInverses, bool keepLabels) where T : IPersistEntity
    {
      // includeInverses is ignored in this stub, whereas Xbim also copies inverse relations when
      // it is true.
      return (T)Copy(toCopy, mappings, propTransform, keepLabels);
    }

    private IPersistEntity Copy(IPersistEntity source, XbimInstanceHandleMap map, PropertyTranformDelegate filter, bool keepLabels)
    {
      if (source == null) return null;
      if (map.TryGetValue(source.EntityLabel, out IPersistEntity done)) return done;
      var copy = (PersistEntity)Activator.CreateInstance(source.GetType());
      instances.Add(copy, keepLabels && instances[source.EntityLabel] == null ? source.EntityLabel : instances.NextLabel);
      map[source.EntityLabel] = copy;
      foreach (var p in source.ExpressType.Properties.Where(m => !m.EntityAttribute.Derived))
      {
        object v = filter != null ? filter(p, source) : p.PropertyInfo.GetValue(source);
        if (v is IList list && !(v is string))
        {
          var target = (IList)p.PropertyInfo.GetValue(copy);
          foreach (object x in list) target.Add(x is IPersistEntity pe ? Copy(pe, map, filter, keepLabels) : x);
        }
        else if (p.PropertyInfo.CanWrite)
          p.PropertyInfo.SetValue(copy, v is IPersistEntity pe ? Copy(pe, map, filter, keepLabels) : v);
      }
      return copy;
    }

    /// <summary>
    /// Dispose does nothing in this stub; Xbim's IfcStore closes its underlying model.
    /// </summary>
    public void Dispose() { }

    // New IfcRoot entities get a new GlobalId and the model's owner history.
    internal void Created(PersistEntity e)
    {
      if (!(e is IfcRoot root)) return;
      root.GlobalId = Xbim.Ifc4.MeasureResource.IfcGloballyUniqueId.NewId();
      root.OwnerHistory = OwnerHistory();
    }

    private IfcOwnerHistory OwnerHistory()
    {
      if (ownerHistory != null && instances[ownerHistory.EntityLabel] == ownerHistory) return ownerHistory;
      var c = credentials ?? new XbimEditorCredentials();
      var person = instances.New<IfcPerson>(p => { p.FamilyName = c.EditorsFamilyName ?? ""; p.GivenName = c.EditorsGivenName ?? ""; });
      var org = instances.New<IfcOrganization>(o => o.Name = c.EditorsOrganisationName ?? "");
      var developer = instances.New<IfcOrganization>(o => o.Name = c.ApplicationDevelopersName ?? "");
      var app = instances.New<IfcApplication>(a =>
      {
        a.ApplicationDeveloper = developer;
        a.Version = c.ApplicationVersion ?? "";
        a.ApplicationFullName = c.ApplicationFullName ?? "";
        a.ApplicationIdentifier = c.ApplicationIdentifier ?? "";
      });
      var user = instances.New<IfcPersonAndOrganization>(u => { u.ThePerson = person; u.TheOrganization = org; });
      ownerHistory = instances.New<IfcOwnerHistory>(h =>
      {
        h.OwningUser = user;
        h.OwningApplication = app;
        h.ChangeAction = IfcChangeActionEnum.ADDED;
        h.CreationDate = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
      });
      if (string.IsNullOrEmpty(Header.FileName.OriginatingSystem)) Header.FileName.OriginatingSystem = c.ApplicationFullName ?? "";
      if (Header.FileName.AuthorName.Count == 0) Header.FileName.AuthorName.Add(((c.EditorsGivenName ?? "") + " " + (c.EditorsFamilyName ?? "")).Trim());
      if (Header.FileName.Organization.Count == 0) Header.FileName.Organization.Add(c.EditorsOrganisationName ?? "");
      return ownerHistory;
    }

    private sealed class Transaction : ITransaction
    {
      public void Commit() { }
      /// <summary>
      /// RollBack does nothing here, so changes stay; in Xbim it undoes the changes made since
      /// BeginTransaction.
      /// </summary>
      public void RollBack() { }
      public void Dispose() { }
    }
  }

  /// <summary>The model's entities by label, in label order.</summary>
  internal sealed class EntityCollection : IEntityCollection
  {
    private readonly IfcStore model;
    private readonly SortedDictionary<int, IPersistEntity> items = new SortedDictionary<int, IPersistEntity>();
    private int last;

    public EntityCollection(IfcStore model) { this.model = model; }

    public int Count => items.Count;
    public int NextLabel => last + 1;
    public IPersistEntity this[int label] => items.TryGetValue(label, out IPersistEntity e) ? e : null;

    public void Add(PersistEntity e, int label)
    {
      e.EntityLabel = label;
      e.Model = model;
      items[label] = e;
      if (label > last) last = label;
    }

    public bool Remove(IPersistEntity e) => this[e.EntityLabel] == e && items.Remove(e.EntityLabel);

    public T New<T>() where T : class, IPersistEntity, new() => New<T>(null);

    public T New<T>(Action<T> init) where T : class, IPersistEntity, new()
    {
      var e = new T();
      Add(e as PersistEntity, NextLabel);
      model.Created(e as PersistEntity);
      init?.Invoke(e);
      return e;
    }

    // Each enumeration works on a snapshot, so the model may change while it runs.
    public IEnumerable<T> OfType<T>()
    {
      foreach (T e in items.Values.OfType<T>().ToList()) yield return e;
    }
    public T FirstOrDefault<T>(Func<T, bool> condition = null) => condition == null ? OfType<T>().FirstOrDefault() : OfType<T>().FirstOrDefault(condition);
    public IEnumerator<IPersistEntity> GetEnumerator() => items.Values.ToList().GetEnumerator();
    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
  }
}
