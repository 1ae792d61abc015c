/*
 * Loads an IFC model through Xbim next to the active VectorDraw document and pairs CAD figures
 * that carry an MMIFC_ID property with IFC products whose GlobalId plus entity label equals that
 * id. The constructor runs a fixed chain: read the accumulated transform matrix from layer "0",
 * list every product, build the id-keyed IfcEntities dictionary, then build the Hierarchy and
 * Types tree views, where NewNode fills building, storey, kind, name, type and material into the
 * dictionary entries. Tree node Tags hold the same ids, and later lookups of building and storey,
 * deletions and exports go through those nodes. Saving either edits the open store in one
 * transaction and writes it, or builds a fresh IFC2x3 model with one proxy per figure. The matrix
 * persists as twelve numeric properties on layer "0".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using Xbim.Common;
using Xbim.Common.Geometry;
using Xbim.Common.Metadata;
using Xbim.Ifc;
using Xbim.Ifc2x3.Extensions;
using Xbim.Ifc2x3.GeometryResource;
using Xbim.Ifc2x3.Kernel;
using Xbim.Ifc2x3.MaterialPropertyResource;
using Xbim.Ifc2x3.MeasureResource;
using Xbim.Ifc2x3.ProductExtension;
using Xbim.Ifc2x3.RepresentationResource;
using Xbim.Ifc2x3.SharedComponentElements;
using Xbim.Ifc2x3.TopologyResource;
using Xbim.Ifc4.Interfaces;
using Xbim.IO;
using Xbim.IO.Esent;
using Xbim.ModelGeometry.Scene;

namespace mm
{
	/// <summary>
	/// Kaksipaikkaisen TVT-kuvan sisältävä xml-tiedosto + IFC-tietomalli.
	/// 
	/// Luokkakirjasto Xbim on ladattu oheiseen osoitteeseen:
	/// http://xbim-data.s3.amazonaws.com/release32/XbimNET32-v3.1.116_bin.zip
	/// Ohjeita on osoitteessa:
	/// https://github.com/xBimTeam/XbimEssentials/wiki/GettingStarted.NET.XbimMain
	/// </summary>
	internal sealed class XBimModel : IDisposable
	{
		/// <summary>
		/// Owning form; supplies the CAD document, the progress indicator and the current selection
		/// used throughout.
		/// </summary>
		private MasterForm Master { get; }
		/// <summary>
		/// Left null when the constructor's open or build steps throw; members using ?. then return
		/// null or do nothing, while the others require an open store.
		/// </summary>
		private IfcStore Model { get; }

		/// <summary>
		/// Null when no store is open.
		/// </summary>
		public string Filename => Model?.FileName;

		/// <summary>
		/// Hierarchy-puu.
		/// </summary>
		public TreeView HierarchyTree { get; private set; }

		/// <summary>
		/// Types-puu.
		/// </summary>
		public TreeView TypesTree { get; private set; }

		/// <summary>
		/// Kaikki tietomalli-tuotteet listana (esim. IfcWall).
		/// </summary>
		private List<IIfcProduct> IfcProducts { get; set; }

		/// <summary>
		/// Cad- ja Tietomalli-yhteiset tuotteet ja niiden indeksit dictionaryna.
		/// </summary>
		public Dictionary<string, IfcEntity> IfcEntities { get; private set; }

		/// <summary>
		/// Cad- ja Tietomalli-yhteiset kokoonpanot ja niiden indeksit dictionaryna.
		/// </summary>
		public Dictionary<string, IfcEntity> IfcAssemblies { get; private set; }

		/// <summary>
		/// Muunnosmatriisi, joka tallennetaan Layer "0" omaisuustietoihin.
		/// </summary>
		private XbimMatrix3D HelmertMatrix { get; set; }

		/// <summary>
		/// Muunnos on parhaillaan käynnissä.
		/// </summary>
		public bool HelmertExecuting { get; set; }

		/// <summary>
		/// Generoi tietomallista IfcEntiteettilistan ja treelistat.
		/// </summary>
		public XBimModel(MasterForm master, string filename)
		{
			try
			{
				Master = master;
				Model = IfcStore.Open(filename, null, 512d); //Viimeinen parametri = keskimuististorage
				// The order is required: the products list must exist before CreateIfcEntities,
				// because GetObjectByID searches it to validate each figure's id, and IfcEntities
				// must exist before GenerateTrees, because NewNode fills its entries and site
				// nodes are created only for sites present in it.
				LoadHelmertMatrix();
				CreateIfcProducts();
				CreateIfcEntities();
				GenerateTrees();
				// Each build step drives the same percentage indicator, so it is reset once the
				// build is done.
				Master.Progress.Percent(0);
			}
			catch
			{
				// Any exception from opening or building drops the store, but fields already
				// built, such as the product list or the entity dictionary, keep whatever they
				// held.
				Model = null;
				Master.Progress.Percent(0);
			}
		}

		/// <summary>
		/// Vapautetaan tietomalli symbolien poistamisen jälkeen.
		/// </summary>
		public void Dispose()
		{
			// Only the store is released; the tree views and dictionaries stay for the caller to
			// discard.
			Model?.Dispose();
		}

		/// <summary>
		/// CAD-tiedoston IFC-elementeissä käytettyjen muutosten määrä.
		/// </summary>
		public int CADChangesMade
		{
			get
			{
				// Counts paired figures still present in the drawing that carry the MMIFC_CHNGD
				// marker, so the result is a number of changed elements, not of edits; the
				// TryGetValue on the dictionary's own keys always succeeds.
				var count = 0;
				foreach (var key in IfcEntities.Keys)
					if (IfcEntities.TryGetValue(key, out var ifc))
						if (!ifc.Entity.Deleted)
							if (ifc.Entity.XProperties.FindName("MMIFC_CHNGD") != null)
								count++;
				return count;
			}
		}

		/// <summary>
		/// Tietomalli-objektin Project-attribuutti.
		/// </summary>
		public IIfcProject GetProject()
		{
			// Returns null when no store is open or the store holds no project.
			return Model?.Instances.FirstOrDefault<IIfcProject>();
		}

		/// <summary>
		/// Onko tietomallin mittayksikkö millimetri? Vertailun tulos on false (eli metri), jos unitvaihto aiheuttaa virheen.
		/// </summary>
		public bool UnitIsMM()
		{
			// Any name StringEqual does not match to METRE counts as millimetre, including the
			// empty string GetFullUnitName returns for schemas other than IFC2x3 and IFC4.
			return !Utility.StringEqual(GetFullUnitName(), "METRE");
		}

		/// <summary>
		/// Tietomalli-objektin LengthUnit-attribuutin dekoodaus.
		/// </summary>
		public string GetFullUnitName()
		{
			var fullname = "";
			// The store is not null-checked here; the project's unit assignment is cast to the
			// schema-specific class so its LengthUnit helper can be read, and other schema
			// versions leave the result empty.
			var version = Model.IfcSchemaVersion;
			var project = GetProject();
			if (version == Xbim.Common.Step21.IfcSchemaVersion.Ifc2X3)
			{
				var unitassign = project.UnitsInContext as IfcUnitAssignment;
				var namedunit = unitassign.LengthUnit;
				fullname = namedunit.FullName;
			}
			else if (version == Xbim.Common.Step21.IfcSchemaVersion.Ifc4)
			{
				var unitassign = project.UnitsInContext as Xbim.Ifc4.MeasureResource.IfcUnitAssignment;
				var namedunit = unitassign.LengthUnit;
				fullname = namedunit.FullName;
			}

			return fullname;
		}

		/// <summary>
		/// Tietomalli-objektin BeginTransaction-metodi, jossa tehdyt muutokset voidaan joko commitoida tai peruuttaa.
		/// </summary>
		public ITransaction BeginTransaction(string name = null)
		{
			// Returns null when no store is open.
			return Model?.BeginTransaction(name);
		}

		/// <summary>
		/// Tietomalli-objektin SaveAs-metodi. Palauttaa true, jos tallennus onnistui.
		/// </summary>
		public bool SaveAs(string filename)
		{
			// Starts as true, so with no open store nothing is written and true is still returned;
			// only an exception from the library's SaveAs yields false.
			var saved = true;
			if (Model != null)
			{
				try
				{
					Model.SaveAs(filename, null, BuildingModel.ReportProgress);
				}
				catch
				{
					saved = false;
				}
				if (saved)
				{
					// After a successful write, layer "0" records the new path and the matrix is
					// reset to the default matrix, which this class treats as identity;
					// TransformHelmertMatrix skips its multiply for identity input, so the call
					// only writes the reset values.
					var layer0 = Master.Document.Layers.FindName("0");
					Utility.PropertySet(layer0, "MMIFC_FILE", filename);
					HelmertMatrix = new XbimMatrix3D();
					TransformHelmertMatrix(new XbimMatrix3D()); // Tallentaa yksikkömatriisin layerin omaisuuteen.
				}
			}
			return saved;
		}

		/// <summary>
		/// Lukee muunnosmatriisin Layer "0":n omaisuustiedoista.
		/// </summary>
		private void LoadHelmertMatrix()
		{
			// A drawing that never stored a matrix gets 1 on the diagonal and 0 elsewhere, i.e. no
			// transform. Only the nine linear terms and three offsets are persisted; other terms
			// keep their struct defaults.
			var layer0 = Master.Document.Layers.FindName("0");
			var matrix = new XbimMatrix3D
			{
				M11 = Utility.PropertyGet(layer0, "MMIFC_M11", 1d),
				M12 = Utility.PropertyGet(layer0, "MMIFC_M12", 0d),
				M13 = Utility.PropertyGet(layer0, "MMIFC_M13", 0d),
				M21 = Utility.PropertyGet(layer0, "MMIFC_M21", 0d),
				M22 = Utility.PropertyGet(layer0, "MMIFC_M22", 1d),
				M23 = Utility.PropertyGet(layer0, "MMIFC_M23", 0d),
				M31 = Utility.PropertyGet(layer0, "MMIFC_M31", 0d),
				M32 = Utility.PropertyGet(layer0, "MMIFC_M32", 0d),
				M33 = Utility.PropertyGet(layer0, "MMIFC_M33", 1d),
				OffsetX = Utility.PropertyGet(layer0, "MMIFC_MOX", 0d),
				OffsetY = Utility.PropertyGet(layer0, "MMIFC_MOY", 0d),
				OffsetZ = Utility.PropertyGet(layer0, "MMIFC_MOZ", 0d)
			};
			HelmertMatrix = matrix;
		}

		/// <summary>
		/// Sisäinen muunnosmatriisi on talletettu Layer "0":n omaisuustietoihin. Tulosmatriisi tallennetaan myös takaisin.
		/// </summary>
		public void TransformHelmertMatrix(XbimMatrix3D matrix)
		{
			// The argument is multiplied on the right of the accumulated matrix, so successive
			// calls compose: two pure translations with OffsetX 10 and then 5 leave OffsetX 15. An
			// identity argument skips the multiply, but the current values are still written to
			// layer "0".
			if (!matrix.IsIdentity)
				HelmertMatrix = XbimMatrix3D.Multiply(HelmertMatrix, matrix);
			var layer0 = Master.Document.Layers.FindName("0");
			Utility.PropertySet(layer0, "MMIFC_M11", HelmertMatrix.M11);
			Utility.PropertySet(layer0, "MMIFC_M12", HelmertMatrix.M12);
			Utility.PropertySet(layer0, "MMIFC_M13", HelmertMatrix.M13);
			Utility.PropertySet(layer0, "MMIFC_M21", HelmertMatrix.M21);
			Utility.PropertySet(layer0, "MMIFC_M22", HelmertMatrix.M22);
			Utility.PropertySet(layer0, "MMIFC_M23", HelmertMatrix.M23);
			Utility.PropertySet(layer0, "MMIFC_M31", HelmertMatrix.M31);
			Utility.PropertySet(layer0, "MMIFC_M32", HelmertMatrix.M32);
			Utility.PropertySet(layer0, "MMIFC_M33", HelmertMatrix.M33);
			Utility.PropertySet(layer0, "MMIFC_MOX", HelmertMatrix.OffsetX);
			Utility.PropertySet(layer0, "MMIFC_MOY", HelmertMatrix.OffsetY);
			Utility.PropertySet(layer0, "MMIFC_MOZ", HelmertMatrix.OffsetZ);
		}

		/// <summary>
		/// Helmert-muunnosmatriisin x-skaala.
		/// </summary>
		public double GetHelmertMatrixScale()
		{
			// Returns the X component of the decomposed scale, or 1 when Decompose reports
			// failure; a matrix scaling uniformly by 1000 returns 1000.
			if (HelmertMatrix.Decompose(out var scale, out _, out _))
				return scale.X;
			return 1;
		}

		/// <summary>
		/// Funktio, joka palauttaa uniqueen ID-luvun perusteella IFC-olion.
		/// </summary>
		public IIfcObjectDefinition GetObjectByID(string id)
		{
			// An id is the 22-character GlobalId followed by the entity label as decimal text: a
			// GlobalId followed by "1234" splits into that GlobalId and label "1234". Shorter ids
			// return null, and an id of exactly 22 characters leaves an empty label that matches
			// no product. The search scans IfcProducts linearly, so only products are found and
			// every call costs a pass over the whole list.
			var guid = "";
			var len = id.Length;
			var label = "";
			if (len < 22)
				return null;
			guid = id.Substring(0, 22);
			if (len >= 23)
				label = id.Substring(22);
			return IfcProducts?.Where(o => o.GlobalId.Value.ToString() == guid && o.EntityLabel.ToString() == label).FirstOrDefault<IIfcObjectDefinition>();
		}

		/// <summary>
		/// Puurakenteiden luonti: Hierarchy ja Types. Ensimmäisellä tasolla on rakennukset ja kokonaisuudet.
		/// </summary>
		private void GenerateTrees()
		{
			IfcAssemblies = new Dictionary<string, IfcEntity>();
			HierarchyTree = new TreeView
			{
				BorderStyle = BorderStyle.FixedSingle,
				CheckBoxes = true,
				FullRowSelect = true,
				HideSelection = false,
				ImageIndex = 0,
				Location = new System.Drawing.Point(16, 53),
				Name = "HierarchyTree",
				SelectedImageIndex = 0,
				ShowNodeToolTips = true,
				Size = new System.Drawing.Size(302, 363),
				TabIndex = 1
			};
			TypesTree = new TreeView
			{
				BorderStyle = BorderStyle.FixedSingle,
				CheckBoxes = true,
				FullRowSelect = true,
				HideSelection = false,
				ImageIndex = 0,
				Location = new System.Drawing.Point(16, 53),
				Name = "TypesTree",
				SelectedImageIndex = 0,
				ShowNodeToolTips = true,
				Size = new System.Drawing.Size(302, 363),
				TabIndex = 1
			};

			var nodesorter = new NodeSorter();

			// TreeHierarchy2 hangs everything under one unnamed node below this throwaway root;
			// the double loop lifts that node's children (buildings, storeys without a known
			// building, sites and unplaced products) to the top level of the Hierarchy tree.
			var projectnode0 = new TreeNode();
			TreeHierarchy2(ref projectnode0);
			var lista = new List<TreeNode>();
			foreach (TreeNode stp in projectnode0.Nodes)
				foreach (TreeNode rakennus in stp.Nodes)
					lista.Add(rakennus);
			var rakennukset = lista.ToArray();
			// Sorting stays off while nodes are added and is switched on after the comparer is
			// set, so the nodes are ordered by image index and then by text.
			HierarchyTree.SuspendLayout();
			HierarchyTree.Sorted = false;
			HierarchyTree.Nodes.AddRange(rakennukset);
			HierarchyTree.TreeViewNodeSorter = nodesorter;
			HierarchyTree.Sorted = true;
			HierarchyTree.ResumeLayout();
			HierarchyTree.Update();

			// Each category's position must equal its image index, because TypeNodes picks the
			// bucket with nodelist[node.ImageIndex]; NewNode produces indexes 0 to 15, so these
			// sixteen entries cover every node, and reordering them would file products under the
			// wrong heading.
			var typenodes0 = new List<TreeNode>
			{
				new TreeNode("Tontit", 0, 0),
				new TreeNode("Rakennukset", 1, 1),
				new TreeNode("Kerrokset", 2, 2),
				new TreeNode("Katot", 3, 3),
				new TreeNode("Kokoonpanot", 4, 4),
				new TreeNode("Laatat", 5, 5),
				new TreeNode("Merkinnät", 6, 6),
				new TreeNode("Moduuliverkot", 7, 7),
				new TreeNode("Ovet ja ikkunat", 8, 8),
				new TreeNode("Palkit", 9, 9),
				new TreeNode("Perustukset", 10, 10),
				new TreeNode("Pilarit", 11, 11),
				new TreeNode("Portaat", 12, 12),
				new TreeNode("Seinät", 13, 13),
				new TreeNode("Talotekniikka", 14, 14),
				new TreeNode("Täydentävät osat", 15, 15)
			};
			// Every hierarchy node, at any depth, is copied into its category bucket, so the Types
			// tree is only two levels deep.
			foreach (var tontti in rakennukset)
				TypeNodes(tontti, ref typenodes0);
			var rakennukset_ = new List<TreeNode>();
			// Empty categories are dropped; kept ones are tagged "type" instead of an id and get a
			// count suffix, so twelve walls give "Seinät (12)".
			foreach (var typenode in typenodes0)
				if (typenode.Nodes.Count > 0)
				{
					typenode.Tag = "type";
					typenode.Text += " (" + typenode.Nodes.Count + ")";
					rakennukset_.Add(typenode);
				}
			TypesTree.SuspendLayout();
			TypesTree.Sorted = false;
			TypesTree.Nodes.AddRange(rakennukset_.ToArray());
			TypesTree.TreeViewNodeSorter = nodesorter;
			TypesTree.Sorted = true;
			TypesTree.ResumeLayout();
			TypesTree.Update();
		}

		/// <summary>
		/// Hierarchy Tree -puurakenteen luonti.
		/// </summary>
		private void TreeHierarchy2(ref TreeNode projectnode0)
		{
			// One unnamed container node collects whatever has no known parent; buildingsdict maps
			// GlobalId plus entity label to the node of a building or storey so later items can be
			// attached under it.
			var maastonode = new TreeNode();
			projectnode0.Nodes.Add(maastonode);
			var buildingsdict = new Dictionary<string, TreeNode>();

			// Buildings are added first so storeys can find their building node; Add throws on a
			// repeated id, which the constructor's catch turns into a failed load.
			var rakennukset = Model.Instances.OfType<IIfcBuilding>();
			foreach (var building in rakennukset)
			{
				var id = building.GlobalId + building.EntityLabel.ToString();
				var buildingnode = NewNode(building, id, null);
				maastonode.Nodes.Add(buildingnode);
				buildingsdict.Add(id, buildingnode);
			}

			var storeys = Model.Instances.OfType<IIfcBuildingStorey>();
			foreach (var storey in storeys)
			{
				var id = storey.GlobalId + storey.EntityLabel.ToString();
				TreeNode stnode;
				var findbuilding = FindStoreyOrBuilding(storey);
				if (findbuilding != null && findbuilding is IIfcBuilding)
				{
					var bid = findbuilding.GlobalId + findbuilding.EntityLabel.ToString();
					if (buildingsdict.TryGetValue(bid, out var buildingnode))
					{
						// A storey's node records its building's id and its own id as storey id;
						// storeys whose owner is missing, not a building or without a node go to
						// the top level with no building id.
						stnode = NewNode(storey, bid, id);
						buildingnode.Nodes.Add(stnode);
					}
					else
					{
						stnode = NewNode(storey, null, id);
						maastonode.Nodes.Add(stnode);
					}
				}
				else
				{
					stnode = NewNode(storey, null, id);
					maastonode.Nodes.Add(stnode);
				}
				buildingsdict.Add(id, stnode);
			}

			// The products are counted first only to scale the progress percentage.
			var products = Model.Instances.OfType<IIfcProduct>();
			var count = products.Count();
			var counter = 0; // Counter ja Percent käytetään paloittelemaan prosessia prosenttilukemana.
			foreach (var product in products)
			{
				counter++;
				Master.Progress.Percent(Utility.Percent(counter, count));
				// Spatial elements (sites, buildings, storeys, spaces), assemblies, curtain walls
				// and openings get no node here: buildings and storeys already have one, and a
				// site gets one only when a CAD figure is paired with it. Products inside these
				// containers are placed through FindStoreyOrBuilding.
				if (product is IIfcSpatialElement || product is IIfcElementAssembly || product is IIfcCurtainWall || product is IIfcOpeningElement)
				{
					if (product is IIfcSite)
					{
						var id = product.GlobalId + product.EntityLabel.ToString();
						if (IfcEntities.TryGetValue(id, out _))
						{
							var tontti = NewNode(product, null, null);
							maastonode.Nodes.Add(tontti);
						}
					}
					continue;
				}
				// Other products get a node even without a paired figure; only paired ones have
				// their dictionary entry filled by NewNode.
				var productid = product.GlobalId + product.EntityLabel.ToString();
				var productbuilding = FindStoreyOrBuilding(product);
				if (productbuilding != null && (productbuilding is IIfcBuilding || productbuilding is IIfcBuildingStorey))
				{
					var building = productbuilding.GlobalId + productbuilding.EntityLabel.ToString();
					string stid = null, bid;
					// For a product in a storey, the storey is its direct owner and the building
					// id comes from the storey's own owner; for a product directly in a building
					// only the building id is set.
					if (productbuilding is IIfcBuildingStorey)
					{
						stid = building;
						IIfcObjectDefinition findbuilding = FindStoreyOrBuilding(productbuilding);
						if (findbuilding != null && findbuilding is IIfcBuilding)
							bid = findbuilding.GlobalId + findbuilding.EntityLabel.ToString();
						else
							bid = null;
					}
					else
						bid = building;
					var buildingnode = NewNode(product, bid, stid);
					// The node goes under the matching building or storey node, or to the top
					// level when that owner has no node.
					if (buildingsdict.TryGetValue(building, out var buildingnodedict))
						buildingnodedict.Nodes.Add(buildingnode);
					else
						maastonode.Nodes.Add(buildingnode);
				}
				else
				{
					var stnode = NewNode(product, null, null);
					maastonode.Nodes.Add(stnode);
				}
			}
		}

		/// <summary>
		/// Rakennuksen kerroksilla on isparent-tagina rakennuksen id ja rakennusten GlobalId on merkitty Xbim-kirjaston puolesta IsDecomposedBy-tagilla.
		/// </summary>
		private IIfcObjectDefinition FindStoreyOrBuilding(IIfcObjectDefinition o)
		{
			// For a storey, returns the relating object of its first aggregation whatever its
			// type, or null when it has none.
			if (o is IIfcBuildingStorey)
			{
				var storey = o as IIfcBuildingStorey;
				var decomposition = storey.Decomposes.FirstOrDefault();
				if (decomposition != null)
				{
					var rel = decomposition.RelatingObject;
					if (rel != null)
						return rel;
				}
			}
			else if (o is IIfcProduct)
			{
				var product = o as IIfcProduct;
				// An aggregated product, such as a part of an element assembly, is resolved
				// through its owner; recursion continues until an owner is a building or storey,
				// and an owner with neither aggregation nor a suitable container yields null.
				var decomposition = product.Decomposes.FirstOrDefault();
				// Jos tuote kuuluu johonkin kokoonpanoon, niin etsitään varsinainen kerros- tai rakennus-omistaja.
				if (decomposition != null)
				{
					var rel = decomposition.RelatingObject;
					if (rel is IIfcBuilding || rel is IIfcBuildingStorey)
						return rel;
					else
						return FindStoreyOrBuilding(rel);
				}
				// Muuten etsitään Product-tuotteen IsContainedIn-specin mukainen rakennus/kerros.
				var container = product.IsContainedIn;
				// Containment is followed outward; a space is resolved by recursion through the
				// same rules, since a space is itself a product, and the walk ends with null when
				// the chain runs out.
				while (container != null)
				{
					if (container is IIfcBuilding || container is IIfcBuildingStorey)
						return container;
					else if (container is IIfcSpace)
						return FindStoreyOrBuilding(container);
					container = container.IsContainedIn;
				}
			}
			return null;
		}

		/// <summary>
		/// Luo uusi TreeView-noodi.
		/// </summary>
		private TreeNode NewNode(IIfcObjectDefinition o, string buildingid, string storeyid)
		{
			// Maps the Finnish type name to a category index 0 to 15 matching the Types tree
			// buckets; unknown names and a null name both fall into 15.
			var index = 0;
			var nodename = o.GetType().Name;
			var entityname = BuildingModel.TypeFin(nodename, true); // Puulistan kieli suomeksi
			if (entityname != null)
				switch (entityname)
				{
					case "Tontti":
						index = 0;
						break;
					case "Rakennus":
						index = 1;
						break;
					case "Kerros":
						index = 2;
						break;
					case "Katto":
						index = 3;
						break;
					case "Kokoonpano":
						index = 4;
						break;
					case "Laatta":
						index = 5;
						break;
					case "Merkintä":
						index = 6;
						break;
					case "Moduuliverkko":
						index = 7;
						break;
					case "Ovi tai ikkuna":
						index = 8;
						break;
					case "Palkki":
						index = 9;
						break;
					case "Perustus":
						index = 10;
						break;
					case "Pilari":
						index = 11;
						break;
					case "Porras":
						index = 12;
						break;
					case "Seinä":
						index = 13;
						break;
					case "Talotekniikka":
						index = 14;
						break;
					case "Täydentävä osa":
						index = 15;
						break;
					default:
						index = 15;
						break;
				}
			else
				index = 15;
			var node = new TreeNode
			{
				Text = o.Name,
				ImageIndex = index,
				SelectedImageIndex = index,
				ToolTipText = entityname, // Hintana on suomenkielinen nimi
				Name = nodename // Ifc2x3-nimi
			};
			// The Tag id has the same GlobalId plus entity label form as the IfcEntities keys,
			// which links tree nodes to CAD figures.
			var id = o.GlobalId.ToString() + o.EntityLabel.ToString();
			node.Tag = id; // IfcProductin identityString
			// Only a single directly assigned material yields a name; other material selections
			// give an empty string.
			var matinfo = o.Material as IIfcMaterial;
			var matinfoname = matinfo != null && matinfo.Name != null ? matinfo.Name.ToString() : "";
			if (IfcEntities.TryGetValue(id, out var ifc))
			{
				// IfcEntity is a struct, so TryGetValue returns a copy; the changes take effect
				// only through the write-back into the dictionary below.
				var o_ = o as IIfcElement;
				ifc.Kind = node.Name;
				ifc.Name = node.Text;
				// Type is the element's ObjectType text, or null for non-elements such as sites,
				// buildings and storeys.
				ifc.Type = o_ == null ? null : o_.ObjectType.ToString();
				ifc.Material = matinfoname;
				ifc.BuildingID = buildingid;
				ifc.StoreyID = storeyid;
				IfcEntities[id] = ifc;
			}
			return node;
		}

		/// <summary>
		/// Luo kopion hierarchy-treen noodipuusta type-puuta varten, jossa täytyy lajitella noodit sekä tyypin että nimen mukaan. Rekursiivinen.
		/// </summary>
		private void TypeNodes(TreeNode node, ref List<TreeNode> nodelist)
		{
			// Copies the node without its children, files the copy under the bucket chosen by its
			// image index, then recurses; a building (1) holding a storey (2) holding a wall (13)
			// yields three flat copies in buckets 1, 2 and 13.
			var newnode = new TreeNode
			{
				Text = node.Text,
				ImageIndex = node.ImageIndex,
				SelectedImageIndex = node.SelectedImageIndex,
				ToolTipText = node.ToolTipText,
				Tag = node.Tag,
				Checked = node.Checked,
				Name = node.Name
			};
			nodelist[node.ImageIndex].Nodes.Add(newnode);
			foreach (TreeNode node_ in node.Nodes)
				TypeNodes(node_, ref nodelist);
		}

		/// <summary>
		/// Ifc-tuotteiden listafunktio.
		/// </summary>
		private void CreateIfcProducts()
		{
			// Count() and the loop each enumerate the instances, once for the progress denominator
			// and once to fill the list.
			IfcProducts = new List<IIfcProduct>();
			var products = Model.Instances.Where(o => o is IIfcProduct);
			var count = products.Count();
			var counter = 0; // Counter ja Percent käytetään paloittelemaan prosessia prosenttilukemana.
			foreach (IIfcProduct product in products)
			{
				counter++;
				Master.Progress.Percent(Utility.Percent(counter, count));
				IfcProducts.Add(product);
			}
		}

		/// <summary>
		/// CAD-tuotteiden listafunktio. CAD-elementin tiedoista etsitään elementtiä vastaava Ifc-olio. Näin on voitu rakentaa cad-pohjainen Ifc-tietomalli.
		/// </summary>
		private void CreateIfcEntities()
		{
			// A figure of the active layout enters the dictionary only if it is not deleted,
			// carries a non-empty MMIFC_ID and that id resolves in IfcProducts, so
			// CreateIfcProducts must run first. When several figures carry the same id, the first
			// one is kept.
			IfcEntities = new Dictionary<string, IfcEntity>();
			var entitycount = Master.Document.ActiveLayOut.Entities.Count;
			var counter = 0; // Counter ja Percent käytetään paloittelemaan prosessia prosenttilukemana.
			foreach (vdFigure entity in Master.Document.ActiveLayOut.Entities)
			{
				counter++;
				Master.Progress.Percent(Utility.Percent(counter, entitycount));
				if (!entity.Deleted)
					if (entity.XProperties.FindName("MMIFC_ID") != null)
					{
						var id = Utility.PropertyGet(entity, "MMIFC_ID", "");
						if (!string.IsNullOrEmpty(id))
							if (GetObjectByID(id) != null)
							{
								var ifc = new IfcEntity
								{
									Entity = entity
									// Muut tiedot lisätään vasta funktiossa GenerateTrees(), missä haetaan Ifc-olion tiedot ifc-tietomallista.
								};
								// Väliaikaisesti koodilla oli IfcEntities-elementtilistaan lisättyjä Ifc guid-tunnuksia, joihin ei löydetty ifc-mallista mitään vastaavaa. 
								// Se johtui mm. numerokoodien epäyhtäsuuruudesta eri versioissa.
								if (!IfcEntities.ContainsKey(id))
									IfcEntities.Add(id, ifc);
							}
					}
			}
		}

		/// <summary>
		/// Funktio-alioiden kokonaismäärä yhteensä, poislukien poistetut elementit.
		/// </summary>
		public int GetIfcEntitiesCount()
		{
			// Figures can be deleted after loading, so the count re-checks Deleted instead of
			// using IfcEntities.Count.
			var count = 0;
			foreach (var key in IfcEntities)
				if (!key.Value.Entity.Deleted)
					count++;
			return count;
		}

		/// <summary>
		/// Valitut ja ei valitut kohteet IFC-entiteetti-sanakirjoina.
		/// </summary>
		public void GetSelected(
			out Dictionary<string, IfcEntity> selected,
			out Dictionary<string, IfcEntity> unselected)
		{
			// Membership follows the owner form's selection set; entries whose figure is null or
			// deleted land in neither dictionary.
			selected = new Dictionary<string, IfcEntity>();
			unselected = new Dictionary<string, IfcEntity>();
			var master_selection = Master.Selection;
			foreach (var key in IfcEntities)
			{
				var entity = key.Value.Entity;
				if (entity != null)
					if (!entity.Deleted)
						if (master_selection.FindItem(entity))
							selected.Add(key.Key, key.Value);
						else
							unselected.Add(key.Key, key.Value);
			}
		}

		/// <summary>
		/// Hakee ifc-tuotteeseen liittyvän noodin puusta id:n perusteella, rekursiivisesti.
		/// </summary>
		public static bool FindNodeByID(TreeNodeCollection nodes, string id, out TreeNode node)
		{
			// Searches depth-first, parent before children, and returns the first node whose Tag
			// string equals the id, or false with a null node.
			foreach (TreeNode node_ in nodes)
			{
				if (node_.Tag as string == id)
				{
					node = node_;
					return true;
				}
				else if (FindNodeByID(node_.Nodes, id, out node))
					return true;
			}
			node = null;
			return false;
		}

		/// <summary>
		/// Hakee ifc-tuotteeseen liittyvän rakennuksen id-arvon.
		/// </summary>
		public string BuildingID(string id)
		{
			// Walks from the found node itself up through its parents to the first
			// building-category node (image index 1); a product under a storey under a building
			// returns the building's id. Empty when the id has no node or no building ancestor.
			if (FindNodeByID(HierarchyTree.Nodes, id, out var node))
				for (var parent = node; parent != null; parent = parent.Parent)
					if (parent.ImageIndex == 1)
						return parent.Tag as string;
			return "";
		}

		/// <summary>
		/// Hakee ifc-tuotteeseen liittyvän rakennuksen nimen.
		/// </summary>
		public string BuildingName(string id)
		{
			// Empty when no building is found or the resolved object is not a building.
			var rakid = BuildingID(id);
			var rak = GetObjectByID(rakid);
			if (rak == null || !(rak is IIfcBuilding))
				return "";
			var storname = ((IIfcBuilding)rak).Name;
			return storname.ToString();
		}

		/// <summary>
		/// Hakee ifc-tuotteeseen liittyvän kerroksen id-arvon.
		/// </summary>
		public string StoreyID(string id)
		{
			// Same walk as BuildingID, stopping at image index 2; the id of a building, or of a
			// product placed directly in a building, returns an empty string.
			if (FindNodeByID(HierarchyTree.Nodes, id, out var node))
				for (var parent = node; parent != null; parent = parent.Parent)
					if (parent.ImageIndex == 2)
						return parent.Tag as string;
			return "";
		}

		/// <summary>
		/// Hakee ifc-tuotteeseen liittyvän kerroksen nimen.
		/// </summary>
		public string StoreyName(string id)
		{
			var storid = StoreyID(id);
			var stor = GetObjectByID(storid);
			if (stor == null || !(stor is IIfcBuildingStorey))
				return "";
			var storname = ((IIfcBuildingStorey)stor).Name;
			return storname.ToString();
		}

		/// <summary>
		/// Parametrit: kohdetiedosto, proxy-tallennus ja muutettujen elementtien poisto.
		/// Return (bool)false, jos tallennus epäonnistui.
		/// </summary>
		public bool SaveBackground(string file, bool proxy, bool deletechanged)
		{
			// The wait state is switched on for both branches and off again at the end.
			Master.Progress.Wait(true);
			bool saved;
			if (proxy)
				saved = SaveBackGroundProxies(file);
			else
			{
				// All in-place edits share one transaction and their order matters: deletions read
				// the Types tree and the paired entities; assemblies are dissolved using the
				// building and storey ids NewNode stored; the file's own layer assignments are
				// removed before CAD ones are added, so only the latter remain; placements are
				// transformed last.
				using (var transaction = Model.BeginTransaction("Save background"))
				{
					RemoveDeleted(deletechanged);
					RemoveAssemblies();
					RemovePropertySets();
					RemoveIfcLayers();
					AddCadLayers();
					ApplyHelmertMatrix();
					transaction.Commit();
				}

				// SaveAs writes the edited store, records the path on layer "0" and persists the
				// reset matrix; the open store keeps the edits.
				saved = SaveAs(file);
			}
			Master.Progress.Percent(0);
			Master.Progress.Wait(false);
			return saved;
		}

		/// <summary>
		/// Poistaa tietomallista tuotteet, joiden CAD-elementti on poistettu tai (valinnaisesti) muutettu. Tonteista poistetaan vain esitysmuodot.
		/// Rakennuksia, kerroksia, kokoonpanoja, IfcCurtainWall- ja IfcSpace-olioita ei poisteta.
		/// </summary>
		private void RemoveDeleted(bool removechanged)
		{
			// Progress is scaled against the product count while the loops step once per category
			// child, so the percentage is approximate.
			var count = IfcProducts.Count;
			var counter = 0;

			// Tyyppipuu
			foreach (TreeNode typenode in TypesTree.Nodes)
				if (typenode.ImageIndex == 0) // Tontit
					foreach (TreeNode node in typenode.Nodes)
					{
						var delete = false;
						var id = node.Tag as string;
						if (IfcEntities.TryGetValue(id, out var ifc))
						{
							if (ifc.Entity.Deleted || (removechanged && ifc.Entity.XProperties.FindName("MMIFC_CHNGD") != null))
								delete = true;
						}
						else
							delete = true;
						if (delete)
						{
							var product = GetObjectByID(id);
							if (product != null)
								if (product is IIfcSite site && site.Representation != null)
								{
									// Site representations are deleted from the last index down,
									// so indexes still to be visited stay valid as the list
									// shrinks.
									var idx = site.Representation.Representations.Count;
									for (var i = idx - 1; i >= 0; i--)
									{
										Model.Delete(site.Representation.Representations[i]);
									}
									Model.Delete(site.Representation);
								}
						}
						counter++;
						Master.Progress.Percent(Utility.Percent(counter, count));
					}
				else if (typenode.ImageIndex != 1 && typenode.ImageIndex != 2 && typenode.ImageIndex != 4) // Ei rakennukset, kerrokset eivätkä kokoonpanot
					foreach (TreeNode node in typenode.Nodes)
					{
						var delete = false;
						var id = node.Tag as string;
						if (IfcEntities.TryGetValue(id, out var ifc))
						{
							if (ifc.Entity.Deleted || (removechanged && ifc.Entity.XProperties.FindName("MMIFC_CHNGD") != null))
								delete = true;
						}
						else
							delete = true;
						if (delete)
						{
							var product = GetObjectByID(id);
							// Curtain walls and spaces are kept even when unpaired; the building,
							// storey and assembly categories were excluded by the category test
							// above.
							if (product != null && !(product is IIfcCurtainWall) && !(product is IIfcSpace))
							{
								// Voids relations are copied to a list before the delete, because
								// deleting the element alters its HasOpenings inverse; afterwards
								// a relation left without a building element is removed together
								// with its opening element.
								IEnumerable<IIfcRelVoidsElement> openings = null;
								var openingslist = new List<IIfcRelVoidsElement>();
								if (product is IIfcElement element)
								{
									openings = element.HasOpenings;
									foreach (var opening in openings)
										openingslist.Add(opening);
								}
								Model.Delete(product);
								foreach (var opening in openingslist)
									if (opening.RelatingBuildingElement == null)
									{
										if (opening.RelatedOpeningElement != null)
											Model.Delete(opening.RelatedOpeningElement);
										Model.Delete(opening);
									}
							}
						}
						counter++;
						Master.Progress.Percent(Utility.Percent(counter, count));
					}
			Master.Progress.Percent(0);
		}

		/// <summary>
		/// Poistaa kokoonpanot siirtäen kokoonpanoelementit niille kuuluville kerroksille ja rakennuksille.
		/// </summary>
		private void RemoveAssemblies()
		{
			// Buildings and storeys are indexed by GlobalId plus entity label, the same form as
			// the ids NewNode stored in each IfcEntity.
			List<IIfcBuilding> buildings = Model.Instances.OfType<IIfcBuilding>()
				.Select(building => building)
				.ToList();
			var buildingsdict = new Dictionary<string, IIfcBuilding>(); // Rakennukset indeksoituna Ifc tunnuksella.
			foreach (var building in buildings)
			{
				var bid = building.GlobalId + building.EntityLabel.ToString();
				buildingsdict[bid] = building;
			}
			List<IIfcBuildingStorey> storeys = Model.Instances.OfType<IIfcBuildingStorey>()
				.Select(storey => storey)
				.ToList();
			var storeysdict = new Dictionary<string, IIfcBuildingStorey>(); // Kerrokset indeksoituna Ifc tunnuksella.
			foreach (var storey in storeys)
			{
				var sid = storey.GlobalId + storey.EntityLabel.ToString();
				storeysdict[sid] = storey;
			}
			// Spaces and curtain walls are dissolved along with element assemblies; the list is
			// materialized before any deletion starts.
			var assemblies = Model.Instances.Where(o => o is IIfcElementAssembly || o is IIfcCurtainWall || o is IIfcSpace).ToList();
			var count = assemblies.Count();
			var counter = 0;
			foreach (IIfcProduct o in assemblies)
			{
				counter++;
				Master.Progress.Percent(Utility.Percent(counter, count));
				// A space hands over its contained elements, while assemblies and curtain walls
				// hand over their aggregated parts; each member is rehomed by
				// MoveObjectFromAssembly before its container is deleted.
				if (o is IIfcSpace space) // (Xbim.Ifc4.Interfaces.IIfcSpace)
				{
					foreach (var contains in space.ContainsElements)
						if (contains != null)
							foreach (IIfcProduct product in contains.RelatedElements)
								MoveObjectFromAssembly(product, buildingsdict, storeysdict);
				}
				else
				{
					foreach (IIfcRelAggregates aggregates in o.IsDecomposedBy)
						if (aggregates != null)
							foreach (IIfcObjectDefinition _o in aggregates.RelatedObjects)
								MoveObjectFromAssembly(_o, buildingsdict, storeysdict);
				}
				Model.Delete(o); // Ei tarvitse tyhjentää collectioneita, poistaminen poistaa collectionetkin.
			}
			// Hae kaikki tyhjät kerrokset ja poista ne.
			foreach (var storey in storeys)
			{
				var delete = true;
				foreach (var contains in storey.ContainsElements)
					if (contains != null)
						if (contains.RelatedElements.Count > 0)
						{
							delete = false;
							break;
						}
				if (delete)
					Model.Delete(storey);
			}
			// Hae kaikki tyhjät rakennukset ja poista ne.
			foreach (var building in buildings)
			{
				// A building is kept if it still has any storey or any non-empty containment
				// relation.
				var delete = true;
				if (building.BuildingStoreys.Count() > 0)
					delete = false;
				else
					foreach (var contains in building.ContainsElements)
						if (contains != null)
							if (contains.RelatedElements.Count > 0)
							{
								delete = false;
								break;
							}
				if (delete)
					Model.Delete(building);
			}
			Master.Progress.Percent(0);
		}

		/// <summary>
		/// Siirtää IFC-tuotteen esittävän olion tietomallin rengasstruktuurissa aiemmista omistajistaan uudelle paikalleen.
		/// </summary>
		private void MoveObjectFromAssembly(IIfcObjectDefinition o, Dictionary<string, IIfcBuilding> buildings, Dictionary<string, IIfcBuildingStorey> storeys)
		{
			// Prefers the stored storey and falls back to the building; the concrete schema
			// classes are needed for AddElement. Objects without a CAD pairing, without a matching
			// storey or building, or in another schema stay unattached once their container is
			// deleted.
			var version = Model.IfcSchemaVersion;
			var id = o.GlobalId + o.EntityLabel.ToString();
			if (IfcEntities.TryGetValue(id, out var ifc))
			{
				if (ifc.StoreyID != null && storeys.TryGetValue(ifc.StoreyID, out var storey))
				{
					if (version == Xbim.Common.Step21.IfcSchemaVersion.Ifc2X3)
						((IfcBuildingStorey)storey).AddElement(o as IfcProduct);
					else if (version == Xbim.Common.Step21.IfcSchemaVersion.Ifc4)
						((Xbim.Ifc4.ProductExtension.IfcBuildingStorey)storey).AddElement(o as Xbim.Ifc4.Kernel.IfcProduct);
				}
				else if (ifc.BuildingID != null && buildings.TryGetValue(ifc.BuildingID, out var building))
				{
					if (version == Xbim.Common.Step21.IfcSchemaVersion.Ifc2X3)
						((IfcBuilding)building).AddElement(o as Xbim.Ifc2x3.Kernel.IfcProduct);
					else if (version == Xbim.Common.Step21.IfcSchemaVersion.Ifc4)
						((Xbim.Ifc4.ProductExtension.IfcBuilding)building).AddElement(o as Xbim.Ifc4.Kernel.IfcProduct);
				}
			}
		}

		/// <summary>
		/// Poistaa metatietoja: PropertySetit poistetaan kokonaan.
		/// </summary>
		private void RemovePropertySets()
		{
			// Sets are listed first so deleting does not disturb the enumeration of the store's
			// instances.
			var propertySets = Model.Instances.OfType<IIfcPropertySet>()
				.Select(propset => propset)
				.ToList();
			var count = propertySets.Count;
			var counter = 0;
			foreach (var propset in propertySets)
			{
				Model.Delete(propset);
				counter++;
				Master.Progress.Percent(Utility.Percent(counter, count));
			}
			Master.Progress.Percent(0);
		}

		/// <summary>
		/// Layer-assignmentit poistetaan, jotta CAD-layerit eivät sekoitu Ifc-layereihin (esim. FME ei pysty tallentamaan tällaista Ifc-tiedostoa).
		/// </summary>
		private void RemoveIfcLayers()
		{
			var xlayers = Model.Instances.OfType<IIfcPresentationLayerAssignment>()
				.Select(xlayer => xlayer)
				.ToList();
			var count = xlayers.Count;
			var counter = 0;
			foreach (var xlayer in xlayers)
			{
				Model.Delete(xlayer);
				counter++;
				Master.Progress.Percent(Utility.Percent(counter, count));
			}
		}

		/// <summary>
		/// Layer-assignmentit lisätään CAD-elementtien layer-tiedoista.
		/// </summary>
		private void AddCadLayers()
		{
			// Each CAD layer with at least one undeleted figure carrying a non-empty MMIFC_ID
			// becomes one presentation layer assignment of the same name, holding every
			// representation of each product those ids resolve to.
			var version = Model.IfcSchemaVersion;
			var count = Master.Document.Layers.Count;
			var counter = 0;
			foreach (vdLayer layer in Master.Document.Layers)
			{
				var products = new List<string>();
				var entities = layer.GetReferenceObjects();
				foreach (vdFigure entity in entities)
				{
					if (!entity.Deleted)
						if (entity.XProperties.FindName("MMIFC_ID") != null)
						{
							var id = Utility.PropertyGet(entity, "MMIFC_ID", "");
							if (!string.IsNullOrEmpty(id))
								products.Add(id);
						}
				}
				if (products.Count > 0)
				{
					if (version == Xbim.Common.Step21.IfcSchemaVersion.Ifc2X3)
					{
						// The assignment class is created from the open store's schema, because
						// items of one schema cannot be assigned to a layer of the other.
						var xlayer = Model.Instances.New<Xbim.Ifc2x3.PresentationOrganizationResource.IfcPresentationLayerAssignment>();
						xlayer.Name = layer.Name;
						foreach (var product in products)
						{
							var o = GetObjectByID(product);
							if (o != null)
							{
								var prod = o as IIfcProduct;
								if (prod != null)
									foreach (Xbim.Ifc4.Interfaces.IIfcRepresentation representation in prod.Representation.Representations)
										xlayer.AssignedItems.Add(representation as Xbim.Ifc2x3.PresentationOrganizationResource.IfcLayeredItem);
							}
						}
					}
					else if (version == Xbim.Common.Step21.IfcSchemaVersion.Ifc4)
					{
						var xlayer = Model.Instances.New<Xbim.Ifc4.PresentationOrganizationResource.IfcPresentationLayerAssignment>();
						xlayer.Name = layer.Name;
						foreach (var product in products)
						{
							var o = GetObjectByID(product);
							if (o != null)
							{
								var prod = o as IIfcProduct;
								if (prod != null)
									foreach (Xbim.Ifc4.Interfaces.IIfcRepresentation representation in prod.Representation.Representations)
										xlayer.AssignedItems.Add((Xbim.Ifc4.PresentationOrganizationResource.IfcLayeredItem)representation);
							}
						}
					}
				}
				counter++;
				Master.Progress.Percent(Utility.Percent(counter, count));
			}
		}

		/// <summary>
		/// Muunnosmatriisin tallennus ja resetointi.
		/// </summary>
		private void ApplyHelmertMatrix()
		{
			// Only a non-identity matrix triggers the rewrite of placements.
			var _matrix = HelmertMatrix;
			if (!_matrix.IsIdentity)
			{
				// The placement tree is built before any placement changes, so every product's
				// parent matrix is read from the original placements even after earlier products
				// were made absolute.
				var tree = new XbimPlacementTree(Model, true); // Kasataan koko tietomallin geometrinen muunnospuu; Parametrit ovat modelVersion + use of world coordinates -väline.

				var products = Model.Instances.OfType<IIfcProduct>();
				var count = products.Count();
				var counter = 0;
				foreach (var product in products)
				{
					var placement = product.ObjectPlacement;
					if (placement != null)
						MakePlacementAbsolute(placement, HelmertMatrix, tree);
					counter++;
					Master.Progress.Percent(Utility.Percent(counter, count));
				}
				// Nollataan matriisi vasta tässä vaiheessa, koska World-coordinaatit WCS-palautusta varten tarvitsevat sitä.
				_matrix = new XbimMatrix3D();
				// Only the in-memory matrix is reset here; SaveAs later writes the reset values to
				// layer "0".
				HelmertMatrix = _matrix;
			}
			Master.Progress.Percent(0);
		}

		/// <summary>
		/// Vaihtaa tietomallin pituusyksikön metristä millimetriksi tai millimetristä metriksi.
		/// </summary>
		public void ChangeLengthUnit()
		{
			// Works only on IFC2x3 projects and changes entities without opening a transaction, so
			// the caller needs one open; coordinates are not rescaled. METRE gets the MILLI prefix
			// and reads MILLIMETRE; MILLIMETRE loses the prefix and reads METRE again; other units
			// are left as they are.
			var project = GetProject() as Xbim.Ifc2x3.Kernel.IfcProject;
			var unitassign = project.UnitsInContext;
			var namedunit = unitassign.LengthUnit;
			// Avaa mittayksikön dekoodaus
			if (namedunit is IfcSIUnit siunit)
			{
				if (namedunit.FullName == "METRE")
					siunit.Prefix = IfcSIPrefix.MILLI;
				else if (namedunit.FullName == "MILLIMETRE")
					((IfcSIUnit)namedunit).Prefix = null;
			}
		}

		/// <summary>
		/// IfcLocalPlacement voi viitata toiseen IfcLocalPlacementiin, jolloin on tarjolla kolme placementtitapaa: 
		/// local, world ja absolute (kolmas on itsemääritelty). Tässä muutetaan kaikki placementit absoluuttisiksi, mikä aiheuttaa tarvittaessa
		/// rotaatio- ja translaatiomatriisien revisiointia (veivaamista):
		/// </summary>
		private void MakePlacementAbsolute(IIfcObjectPlacement objectplacement, XbimMatrix3D matrix, XbimPlacementTree placementtree)
		{
			if (objectplacement is IIfcLocalPlacement localplacement)
			{
				var wallplacementrelto = localplacement.PlacementRelTo;
				var localparentplacement = wallplacementrelto == null
					? new XbimMatrix3D() // Default: null = nolla-matriisi, identityMatrix (eli rakennuksen lattiapintataso)
					: placementtree[wallplacementrelto.EntityLabel]; // Aiempi arvo oli parenttilattia.
				// The combined matrix is the parent's world matrix from the tree, then the tree's
				// world coordinate system, then the given matrix; it is applied to this
				// placement's own axis, reference direction and location.
				var wallplacement = localparentplacement;
				// The matrix for the wall specifically 
				wallplacement *= placementtree.WorldCoordinateSystem;
				wallplacement = XbimMatrix3D.Multiply(wallplacement, matrix);
				var ax2Placement3d = localplacement.RelativePlacement as IIfcAxis2Placement3D;
				if (ax2Placement3d != null)
				{
					// A missing axis or reference direction defaults to Z (0,0,1) or X (1,0,0);
					// transformed directions are renormalized, so a scaling matrix still leaves
					// unit vectors.
					var axis = ax2Placement3d.Axis != null ?
						new XbimVector3D(ax2Placement3d.Axis.X, ax2Placement3d.Axis.Y, ax2Placement3d.Axis.Z) :
						new XbimVector3D(0, 0, 1);
					axis = wallplacement.Transform(axis);
					axis = axis.Normalized();

					var direction = ax2Placement3d.RefDirection != null ? new XbimVector3D(ax2Placement3d.RefDirection.X, ax2Placement3d.RefDirection.Y, ax2Placement3d.RefDirection.Z) :
						new XbimVector3D(1, 0, 0);
					direction = wallplacement.Transform(direction);
					direction = direction.Normalized();

					var location = new XbimPoint3D(ax2Placement3d.Location.X, ax2Placement3d.Location.Y, ax2Placement3d.Location.Z);
					// With the parent translated by (100,0,0), a local location (5,0,0) and
					// identity world system and matrix, the new location is (105,0,0).
					location = wallplacement.Transform(location);
					if (Model.IfcSchemaVersion == Xbim.Common.Step21.IfcSchemaVersion.Ifc2X3)
					{
						var axis2placement3d = Model.Instances.New<IfcAxis2Placement3D>();
						var _axis = Model.Instances.New<IfcDirection>();
						var _direction = Model.Instances.New<IfcDirection>();
						var _location = Model.Instances.New<IfcCartesianPoint>();

						_axis.SetXYZ(axis.X, axis.Y, axis.Z);
						_direction.SetXYZ(direction.X, direction.Y, direction.Z);
						_location.SetXYZ(location.X, location.Y, location.Z);

						axis2placement3d.Axis = _axis;
						axis2placement3d.RefDirection = _direction;
						axis2placement3d.Location = _location;

						(objectplacement as IIfcLocalPlacement).RelativePlacement = axis2placement3d;
					}
					else if (Model.IfcSchemaVersion == Xbim.Common.Step21.IfcSchemaVersion.Ifc4)
					{
						var axis2placement3d = Model.Instances.New<Xbim.Ifc4.GeometryResource.IfcAxis2Placement3D>();
						var _axis = Model.Instances.New<Xbim.Ifc4.GeometryResource.IfcDirection>();
						var _direction = Model.Instances.New<Xbim.Ifc4.GeometryResource.IfcDirection>();
						var _location = Model.Instances.New<Xbim.Ifc4.GeometryResource.IfcCartesianPoint>();

						_axis.SetXYZ(axis.X, axis.Y, axis.Z);
						_direction.SetXYZ(direction.X, direction.Y, direction.Z);
						_location.SetXYZ(location.X, location.Y, location.Z);

						axis2placement3d.Axis = _axis;
						axis2placement3d.RefDirection = _direction;
						axis2placement3d.Location = _location;

						(objectplacement as IIfcLocalPlacement).RelativePlacement = axis2placement3d;
					}
				}
				else
				{
					// A 2D placement is lifted to z = 0, transformed the same way and written back
					// as a 2D placement with the resulting components.
					var ax2Placement2D = localplacement.RelativePlacement as IIfcAxis2Placement2D;
					if (ax2Placement2D != null)
					{
						var axis = ax2Placement2D.RefDirection != null
							? new XbimVector3D(ax2Placement2D.RefDirection.X, ax2Placement2D.RefDirection.Y, 0)
							: new XbimVector3D(1, 0, 0);
						axis = wallplacement.Transform(axis);
						axis = axis.Normalized();

						var location = new XbimPoint3D(ax2Placement2D.Location.X, ax2Placement2D.Location.Y, 0);
						location = wallplacement.Transform(location);

						if (Model.IfcSchemaVersion == Xbim.Common.Step21.IfcSchemaVersion.Ifc2X3)
						{
							var axis2placement2d = Model.Instances.New<IfcAxis2Placement2D>();
							var _axis = Model.Instances.New<IfcDirection>();
							var _location = Model.Instances.New<IfcCartesianPoint>();

							_axis.SetXYZ(axis.X, axis.Y, axis.Z);
							_location.SetXYZ(location.X, location.Y, location.Z);

							axis2placement2d.RefDirection = _axis;
							axis2placement2d.Location = _location;

							(objectplacement as IIfcLocalPlacement).RelativePlacement = axis2placement2d;
						}
						else if (Model.IfcSchemaVersion == Xbim.Common.Step21.IfcSchemaVersion.Ifc4)
						{
							var axis2placement2d = Model.Instances.New<Xbim.Ifc4.GeometryResource.IfcAxis2Placement2D>();
							var _axis = Model.Instances.New<Xbim.Ifc4.GeometryResource.IfcDirection>();
							var _location = Model.Instances.New<Xbim.Ifc4.GeometryResource.IfcCartesianPoint>();

							_axis.SetXYZ(axis.X, axis.Y, axis.Z);
							_location.SetXYZ(location.X, location.Y, location.Z);

							axis2placement2d.RefDirection = _axis;
							axis2placement2d.Location = _location;

							(objectplacement as IIfcLocalPlacement).RelativePlacement = axis2placement2d;
						}
					}
				}
				// Clearing PlacementRelTo makes the rewritten placement stand alone, since the
				// parent's transform is already folded into it.
				if (wallplacementrelto != null)
					(objectplacement as IIfcLocalPlacement).PlacementRelTo = null;
			}
		}

		/// <summary>
		/// Tallentaa CAD-kuvan tietosisällön tietomalliksi niin, että jokainen Ifc-tuote esitetään erillisinä Building Element Proxy-luokan olioina. Näin IfcSpace-olioita ei jouduta käsittelemään.
		/// </summary>
		public bool SaveBackGroundProxies(string file) // Ei toimi IfcStore.Create()-metodilla, mutta sen sijaan toimii Model-attributiin asetetulla Ifc2x3-arvolla tallennettavassa tiedostossa.
		{
			// Builds a separate IFC2x3 model instead of editing the open store: it copies the
			// project name and first site, recreates buildings and storeys from the Types tree
			// with their source GlobalIds, and turns each paired, undeleted polyface into a
			// building element proxy and each insert into an annotation; other figure kinds are
			// skipped.
			var project = GetProject();
			string prname = project != null ? project.Name.ToString() : "";
			var site = project.Sites.FirstOrDefault();
			string sitename = site != null ? site.Name.ToString() : "";
			using (var model = BuildingModel.CreateandInitModel(prname))
			{
				if (model != null)
				{
					var isite = BuildingModel.CreateSite(model, sitename, true);
					// The new site keeps the source site's GlobalId.
					if (site != null)
						using (var transaction = model.BeginTransaction("GUID"))
						{
							isite.GlobalId = site.GlobalId.ToString();
							transaction.Commit();
						}
					var rakennukset = new Dictionary<string, IfcBuilding>();
					var storeysdict = new Dictionary<string, IfcBuildingStorey>();
					// Luo rakennukset ja storeyt.
					foreach (TreeNode typenode in TypesTree.Nodes)
						if (typenode.ImageIndex == 1) // Rakennukset
						{
							foreach (TreeNode node in typenode.Nodes)
							{
								var ibuilding = BuildingModel.CreateBuilding(model, isite, node.Text);
								if (ibuilding != null)
								{
									using (var transaction = model.BeginTransaction("GUID"))
									{
										// The first 22 characters of the Tag are the source
										// GlobalId, so building ids stay the same in the export.
										ibuilding.GlobalId = (node.Tag as string).Substring(0, 22);
										transaction.Commit();
									}
									rakennukset.Add(node.Tag as string, ibuilding);
								}
							}
							// Each category appears at most once in the Types tree, so the search
							// stops after it.
							break;
						}
					foreach (TreeNode typenode in TypesTree.Nodes)
						if (typenode.ImageIndex == 2) // Kerrokset
						{
							foreach (TreeNode node in typenode.Nodes)
							{
								// The storey's building is found through the Hierarchy tree; a
								// storey without one is created with a null building.
								var building = BuildingID(node.Tag as string);
								IfcBuilding ibuilding = null;
								if (!string.IsNullOrEmpty(building))
									rakennukset.TryGetValue(building, out ibuilding);
								var istorey = BuildingModel.CreateBuildingStorey(model, ibuilding, node.Text);
								if (istorey != null)
								{
									using (var transaction = model.BeginTransaction("GUID"))
									{
										istorey.GlobalId = (node.Tag as string).Substring(0, 22);
										transaction.Commit();
									}
									storeysdict.Add(node.Tag as string, istorey);
								}
							}
							break;
						}
					var count = IfcEntities.Count;
					var counter = 0;
					var proxies = new Dictionary<string, List<IfcProduct>>();
					foreach (var keyval in IfcEntities)
					{
						var entity = keyval.Value.Entity;
						if (entity != null)
							if (!entity.Deleted)
							{
								if (entity is vdPolyface || entity is vdInsert)
								{
									IfcProductDefinitionShape shape = null;
									if (entity is vdPolyface polyface)
										shape = BuildingModel.CreateProductDefinitionShape(model, Master, entity as vdPolyface);
									else if (entity is vdInsert insert)
										shape = BuildingModel.CreateProductDefinitionShape(model, Master, entity as vdInsert);
									IfcProduct proxy = null;
									if (entity is vdPolyface)
										proxy = BuildingModel.CreateBuildingElementProxy(model, keyval.Value.Name);
									else if (entity is vdInsert)
										proxy = BuildingModel.CreateAnnotation(model, keyval.Value.Name);
									using (var transaction = model.BeginTransaction("Add BuildingElementProxy"))
									{
										proxy.Representation = shape;
										proxy.GlobalId = keyval.Key.Substring(0, 22);

										var storeyid = StoreyID(keyval.Key);
										IfcBuildingStorey istorey = null;
										if (!string.IsNullOrEmpty(storeyid))
											storeysdict.TryGetValue(storeyid, out istorey);
										// Containment prefers the storey, then the building, then
										// the site.
										if (istorey != null)
										{
											var rel = model.Instances.New<IfcRelContainedInSpatialStructure>();
											rel.RelatingStructure = istorey;
											rel.RelatedElements.Add(proxy);
										}
										IfcBuilding ibuilding = null;
										if (istorey == null)
										{
											var buildingid = BuildingID(keyval.Key);
											if (!string.IsNullOrEmpty(buildingid))
												rakennukset.TryGetValue(buildingid, out ibuilding);
											if (ibuilding != null)
											{
												var rel = model.Instances.New<IfcRelContainedInSpatialStructure>();
												rel.RelatingStructure = ibuilding;
												rel.RelatedElements.Add(proxy);
											}
										}
										if (istorey == null && ibuilding == null)
											isite.AddElement(proxy);
										transaction.Commit();
									}
									// Proxies are grouped by their figure's CAD layer name for the
									// layer assignments written below.
									var layername = entity.Layer.Name;
									if (proxies.TryGetValue(layername, out var prossat))
										prossat.Add(proxy);
									else
									{
										prossat = new List<IfcProduct>
										{
											proxy
										};
										proxies.Add(layername, prossat);
									}
								}
							}

						// The counter advances for every entry, skipped figures included, so
						// progress tracks entries rather than exported proxies.
						counter++;
						Master.Progress.Percent(Utility.Percent(counter, count));
					}
					// The second pass reuses the entity count as its denominator.
					counter = 0;
					using (var transaction = model.BeginTransaction("Add Layers"))
					{
						foreach (var layername in proxies.Keys)
						{
							var xlayer = model.Instances.New<Xbim.Ifc2x3.PresentationOrganizationResource.IfcPresentationLayerAssignment>();
							xlayer.Name = layername;
							foreach (Xbim.Ifc2x3.Kernel.IfcProduct proxy in proxies[layername])
							{
								if (proxy != null)
									foreach (IfcRepresentation representation in proxy.Representation.Representations)
										xlayer.AssignedItems.Add(representation as Xbim.Ifc2x3.PresentationOrganizationResource.IfcLayeredItem);
								counter++;
								Master.Progress.Percent(Utility.Percent(counter, count));
							}
						}
						transaction.Commit();
					}
					Master.Progress.Percent(0);
					try
					{
						// The header's originating system records the program name, version and
						// whether the process is 64- or 32-bit, judged by pointer size.
						var screenbitness = IntPtr.Size == 8 ? " 64" : " 32";
						model.Header.FileName.OriginatingSystem = Program.Name + " " + Program.Version + screenbitness + "-bittinen";
						model.SaveAs(file, null, BuildingModel.ReportProgress);
					}
					catch
					{
						// Only a failure of the final write returns false; a null model from
						// CreateandInitModel still returns true.
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Duplicates the model using Xbim-filter to transform file to IFCSPACE.
		/// </summary>
		public void SaveCopyTest()
		{
			// Copies the project, its first site, all buildings and storeys, then each paired
			// product whose figure is not deleted, into a new database-backed store of the same
			// schema, and writes it to a fixed file.
			var filename = @"C:\Users\TestUser\Documents\_Työhakemisto\_TESTITIEDOSTOT\TESTI.ifc";
			// Attributes with negative order, which Xbim metadata uses for inverse relations, are
			// dropped except IsDefinedBy and IsTypedBy, so property and type definitions still
			// follow each copied object.
			PropertyTranformDelegate semanticFilter = delegate (ExpressMetaProperty property, object parentObject)
			{
				var order = property.EntityAttribute.Order;
				if (order < 0 && !(property.PropertyInfo.Name == "IsDefinedBy" || property.PropertyInfo.Name == "IsTypedBy"))
					return null;
				return property.PropertyInfo.GetValue(parentObject, null);
			};

			using (var model2 = IfcStore.Create(Model.IfcSchemaVersion, XbimStoreType.EsentDatabase))
			{
				using (var txn = model2.BeginTransaction("Insert copy"))
				{
					// The handle map remembers copied instances, so an object reached from several
					// copied items is inserted only once.
					var mapping = new XbimInstanceHandleMap(Model, model2);

					var project = (Model.Instances).FirstOrDefault<Xbim.Ifc4.Interfaces.IIfcProject>();
					CopyInstance(project, mapping, semanticFilter);

					var site = project.Sites.FirstOrDefault();
					if (site != null)
						CopyInstance(site, mapping, semanticFilter);

					var buildings = Model.Instances.OfType<Xbim.Ifc4.Interfaces.IIfcBuilding>();
					foreach (var building in buildings)
						CopyInstance(building, mapping, semanticFilter);

					var storeys = Model.Instances.OfType<Xbim.Ifc4.Interfaces.IIfcBuildingStorey>();
					foreach (var storey in storeys)
						CopyInstance(storey, mapping, semanticFilter);

					var keys = new List<string>(IfcEntities.Keys);
					foreach (var key in keys)
					{
						if (!IfcEntities[key].Entity.Deleted)
						{
							var product = GetObjectByID(key);
							if (product != null)
								CopyInstance(product, mapping, semanticFilter);
						}
					}

					txn.Commit();
				}
				model2.SaveAs(filename);
			}
		}

		/// <summary>
		/// Translate/rotation-koordinaattitesti. Ei viimeistelty.
		/// </summary>
		public void CoordinateTest()
		{
			// Tämä siirtää koko tonttia, ei yksittäisiä rakennuksia erikseen, koska Xbim-kirjastossa ei ole luokkaa valitun kohteen kaikkien locationien ja lokaalikoordinaattien kääntämiseen.
			// Läpi pitää käydä kaikki elementit globaalisti.
			// IFC uses right-handed coordinate systems (as does the GIS database).
			var phi = 1.3089969389957472;
			// Moves the project's world coordinate system origin by 1500 along each axis in an
			// IFC2x3 project, saves to a fixed file and replaces the owner form's model with a
			// reopened copy.
			var matrix = new XbimMatrix3D();
			matrix.RotateAroundZAxis(phi);
			string newfile;
			using (var transaction = Model.BeginTransaction())
			{
				var project = GetProject() as IfcProject;
				var currentwcs = (IfcAxis2Placement3D)project.ModelContext.WorldCoordinateSystem;
				var worldcoordsystem = Model.Instances.New<IfcAxis2Placement3D>();
				worldcoordsystem.Location = Model.Instances.New<IfcCartesianPoint>(p =>
				{
					p.SetXYZ(
					currentwcs.Location.X + 1500d,
					currentwcs.Location.Y + 1500d,
					currentwcs.Location.Z + 1500d);
				});
				project.ModelContext.WorldCoordinateSystem = worldcoordsystem;

				transaction.Commit();
			}

			newfile = @"C:\Users\TestUser\Documents\_Työhakemisto\_TESTITIEDOSTOT\TESTI.ifc";
			SaveAs(newfile);
			// After Dispose this instance's store is closed, so nothing may use this object once
			// the form holds the reopened model.
			Master.XBimModel.Dispose();
			Master.XBimModel = new XBimModel(Master, newfile);
		}

		/// <summary>
		/// Pituusyksikön vaihtotesti: vaihtaa yksikön, tallentaa mallin ja avaa sen uudelleen.
		/// </summary>
		public void LengthUnitTest()
		{
			// Same prefix toggle as ChangeLengthUnit but inside its own transaction, followed by
			// the same save and reopen as CoordinateTest.
			var newfile = "";
			using (var transaction = Model.BeginTransaction())
			{
				var project = GetProject() as IfcProject;
				var unitassign = project.UnitsInContext;
				var namedunit = unitassign.LengthUnit;
				if (namedunit is IfcSIUnit siunit)
				{
					if (namedunit.FullName == "METRE")
						siunit.Prefix = IfcSIPrefix.MILLI;
					else if (namedunit.FullName == "MILLIMETRE")
						siunit.Prefix = null;
				}

				transaction.Commit();
			}
			newfile = @"C:\Users\TestUser\Documents\_Työhakemisto\_TESTITIEDOSTOT\TESTI.ifc";
			SaveAs(newfile);
			Master.XBimModel.Dispose();
			Master.XBimModel = new XBimModel(Master, newfile);
		}

		/// <summary>
		/// Proxy-tallennusvaihtoehdon testi. Ei käytetä SaveAsissa. Tästä voidaan muokata SaveCopy-optiota, joka ei sisällä Model-attribuuttia.
		/// </summary>
		public void ProxySaveTest()
		{
			var file = @"C:\Users\TestUser\Documents\_Työhakemisto\_TESTITIEDOSTOT\TESTI.ifc";
			// Writes every insert of the active layout as an annotation named after its layer, all
			// contained in one unnamed building on one unnamed site; a failed save is ignored.
			using (var Ifc2x3Model = BuildingModel.CreateandInitModel("Maastomalli"))
			{
				if (Ifc2x3Model != null)
				{
					var site = BuildingModel.CreateSite(Ifc2x3Model, "", true);
					var building = BuildingModel.CreateBuilding(Ifc2x3Model, site, "");
					foreach (vdFigure entity in Master.Document.ActiveLayOut.Entities)
					{
						if (entity is vdInsert)
						{
							var shape = BuildingModel.CreateProductDefinitionShape(Ifc2x3Model, Master, entity as vdInsert);
							var proxy = BuildingModel.CreateAnnotation(Ifc2x3Model, entity.Layer.Name);
							using (var transaction = Ifc2x3Model.BeginTransaction("Add BuildingElementProxy to Building"))
							{
								proxy.Representation = shape;
								var rel = Ifc2x3Model.Instances.New<IfcRelContainedInSpatialStructure>();
								rel.RelatingStructure = building;
								rel.RelatedElements.Add(proxy);
								transaction.Commit();
							}
						}
					}
					try
					{
						var screenbitness = IntPtr.Size == 8 ? " 64" : " 32";
						Ifc2x3Model.Header.FileName.OriginatingSystem = Program.Name + " " + Program.Version + screenbitness + "-bittinen";
						Ifc2x3Model.SaveAs(file, Xbim.IO.IfcStorageType.Ifc);
					}
					catch
					{
						return;
					}
				}
			}
		}

		/// <summary>
		/// Kopioi olion kohdemalliin annetulla suodattimella.
		/// </summary>
		internal static void CopyInstance(IIfcObjectDefinition o, XbimInstanceHandleMap map, PropertyTranformDelegate semanticfilter)
		{
			// Inserts a copy of the object into the map's target model, with the filter deciding
			// which attributes are carried over.
			map.ToModel.InsertCopy(o, map, semanticfilter, true, true);
		}

		/// <summary>
		/// Custom sort-luokka Treelistojen järjestämiseen.
		/// </summary>
		public class NodeSorter : IComparer
		{
			public int Compare(object thisObj, object otherObj)
			{
				// Both arguments must be TreeNodes. Nodes are ordered by image index first, so
				// categories follow the Types order, then by text: a Pilari node (11) precedes a
				// Seinä node (13), and two walls are ordered by name.
				var thisNode = thisObj as TreeNode;
				var otherNode = otherObj as TreeNode;
				int thisImg = thisNode.ImageIndex, otherImg = otherNode.ImageIndex;
				int value = thisImg.CompareTo(otherImg);
				if (value == 0)
					value = thisNode.Text.CompareTo(otherNode.Text);
				return value;
			}
		}

		/// <summary>
		/// Pairs a CAD figure with IFC data: CreateIfcEntities sets Entity and NewNode later sets
		/// the rest. As a struct it is copied on each read from the dictionary, so edits must be
		/// written back.
		/// </summary>
		public struct IfcEntity
		{
			public vdFigure Entity;
			/// <summary>
			/// Building and storey ids use the GlobalId plus entity label form and are null when
			/// the product has no such owner; a storey's own entry carries its own id as StoreyID.
			/// </summary>
			public string BuildingID;
			public string StoreyID;
			/// <summary>
			/// Kind holds the runtime type name of the IFC object, such as IfcWall, as also stored
			/// in the tree node's Name.
			/// </summary>
			public string Kind;
			public string Name;
			public string Type;
			public string Material;
		}
	}
}
