using System;
using System.Collections.Generic;

namespace mm
{
    /// <summary>
    /// Axis-aligned bounding box: Limits[axis] = { min, max }.
    /// </summary>
    internal class AABB
    {
        public readonly double[][] Limits;

        public AABB(double[][] limits)
        {
            Limits = limits;
        }

        public static AABB Merge(AABB a, AABB b)
        {
            var limits = new double[a.Limits.Length][];
            for (int i = 0; i < limits.Length; i++)
                limits[i] = new double[] { Math.Min(a.Limits[i][0], b.Limits[i][0]), Math.Max(a.Limits[i][1], b.Limits[i][1]) };
            return new AABB(limits);
        }

        public double Volume
        {
            get
            {
                double volume = 1.0;
                foreach (double[] limit in Limits) volume *= limit[1] - limit[0];
                return volume;
            }
        }

        /// <summary>With closed, boxes that only touch overlap too.</summary>
        public bool Overlaps(AABB other, bool closed)
        {
            for (int i = 0; i < Limits.Length; i++)
            {
                double[] a = Limits[i], b = other.Limits[i];
                if (closed ? (a[0] > b[1] || b[0] > a[1]) : (a[0] >= b[1] || b[0] >= a[1])) return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Bounding-box tree of int values. A leaf holds one box and its value; a branch holds the
    /// box around its two children. A new box goes down the tree where it adds the least volume
    /// (no rebalancing).
    /// </summary>
    internal class AABBTree
    {
        private AABB aabb;
        private int value;
        private AABBTree left, right;

        /// <summary>Adds a box with its value. The method is the cost to minimise: "volume", the only one used.</summary>
        public void Add(AABB box, int value, string method)
        {
            AABBTree node = this;
            while (true)
            {
                if (node.aabb == null)
                {
                    node.aabb = box;
                    node.value = value;
                    return;
                }
                AABB merged = AABB.Merge(node.aabb, box);
                if (node.left != null)
                {
                    // A new branch here costs its volume twice; going down costs the growth of
                    // this node and of the child's box (a leaf child's whole new box).
                    double here = 2 * merged.Volume;
                    double growth = 2 * (merged.Volume - node.aabb.Volume);
                    double toleft = growth + Growth(node.left, box);
                    double toright = growth + Growth(node.right, box);
                    if (here >= Math.Min(toleft, toright))
                    {
                        node.aabb = merged;
                        node = toleft <= toright ? node.left : node.right;
                        continue;
                    }
                }
                // The node becomes a branch of its former self and the new leaf.
                node.left = new AABBTree { aabb = node.aabb, value = node.value, left = node.left, right = node.right };
                node.right = new AABBTree { aabb = box, value = value };
                node.aabb = merged;
                return;
            }
        }

        private static double Growth(AABBTree child, AABB box)
        {
            double volume = AABB.Merge(child.aabb, box).Volume;
            return child.left == null ? volume : volume - child.aabb.Volume;
        }

        /// <summary>
        /// The values of the boxes that overlap box, found breadth first (the method the program
        /// uses, "BFS"). With closed, touching boxes count; with unique, each value comes once.
        /// </summary>
        public List<int> OverlapValues(AABB box, string method, bool closed, bool unique)
        {
            var values = new List<int>();
            var seen = new HashSet<int>();
            var pending = new Queue<AABBTree>();
            if (aabb != null) pending.Enqueue(this);
            while (pending.Count > 0)
            {
                AABBTree node = pending.Dequeue();
                if (!node.aabb.Overlaps(box, closed)) continue;
                if (node.left == null)
                {
                    if (!unique || seen.Add(node.value)) values.Add(node.value);
                }
                else
                {
                    pending.Enqueue(node.left);
                    pending.Enqueue(node.right);
                }
            }
            return values;
        }
    }
}
