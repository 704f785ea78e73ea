/*
 * Stores points with an int payload in an unbalanced point quadtree and answers rectangle queries
 * by collecting payloads. Insert descends from the root, comparing x and y against each node's
 * point to choose one of four children, and attaches the new point as a leaf. The tree is never
 * rebalanced, so its shape depends on insertion order. Query2D walks the tree, adds the value of
 * each point inside the rectangle to a shared list, and enters only the quadrants the rectangle
 * can reach. Results build up across queries until Clean empties the list.
 */
using System;
using System.Collections;

namespace Lanrolor
{
    public class QuadTree
    {
        /// <summary>
        /// One stored point. Its four children split the plane at (X, Y), and points lying exactly
        /// on a split line go to the east or north side.
        /// </summary>
        private class Node
        {
            private double x;
            private double y;
            private Node nw;
            private Node ne;
            private Node se;
            private Node sw;
            private int value;

            public Node(double x, double y, int value)
            {
                this.x = x;
                this.y = y;
                this.value = value;
            }
            public double X
            {
                get { return x; }
                set { x = value; }
            }

            public double Y
            {
                get { return y; }
                set { y = value; }
            }

            public Node NW
            {
                get { return nw; }
                set { nw = value; }
            }

            public Node NE
            {
                get { return ne; }
                set { ne = value; }
            }

            public Node SE
            {
                get { return se; }
                set { se = value; }
            }

            public Node SW
            {
                get { return sw; }
                set { sw = value; }
            }

            public int Value
            {
                get { return value; }
                set { this.value = value; }
            }
        }

        private Node root;
        /// <summary>
        /// Insertion is recursive and its depth follows the tree's shape. Inserting (1,1), (2,2),
        /// (3,3) and so on sends each point NE of the previous one, building a chain as deep as the
        /// number of points.
        /// </summary>
        public void Insert(double x, double y, int value)
        {
            root = Insert(root, x, y, value);

        }




        /// <summary>
        /// Values are appended in pre-order: a node first, then its SW, NW, SE and NE subtrees.
        /// Call Clean first if earlier results should not be mixed in.
        /// </summary>
        public void Query2D(Interval2D rect)
        {
            Query2D(root, rect);

        }

        public void Clean()
        {
            data.Clear();
        }

        /// <summary>
        /// GetData hands out this list itself, so a caller that keeps the reference sees later
        /// queries append to it and Clean empty it.
        /// </summary>
        private ArrayList data = new ArrayList();

        /// <summary>
        /// Get found data
        /// </summary>
        public ArrayList GetData()
        {
            return data;
        }

        private bool Less(double k1, double k2)
        {
            return k1.CompareTo(k2) < 0;
        }
        private bool Eq(double k1, double k2)
        {
            return k1.CompareTo(k2) == 0;
        }

        /// <summary>
        /// Points are never merged. A point equal to h fails both Less tests and goes to NE as a
        /// new node, so duplicates each keep their own value.
        /// </summary>
        private Node Insert(Node h, double x, double y, int value)
        {

            if (h == null) return new Node(x, y, value);
            if (Less(x, h.X) && Less(y, h.Y)) h.SW = Insert(h.SW, x, y, value);
            else if (Less(x, h.X) && !Less(y, h.Y)) h.NW = Insert(h.NW, x, y, value);
            else if (!Less(x, h.X) && Less(y, h.Y)) h.SE = Insert(h.SE, x, y, value);
            else if (!Less(x, h.X) && !Less(y, h.Y)) h.NE = Insert(h.NE, x, y, value);
            return h;
        }


        private void Query2D(Node h, Interval2D rect)
        {
            if (h == null) return;
            double xmin = rect.IntervalX.Low; double ymin = rect.IntervalY.Low;
            double xmax = rect.IntervalX.High; double ymax = rect.IntervalY.High;

            // The node's own point is tested against the whole rectangle on its own, because the
            // pruning below may enter a child even when this point lies outside.
            if (rect.Contains(h.X, h.Y))
            {
                data.Add(h.Value);

            }

            // Pruning mirrors Insert. SW holds only x < h.X and y < h.Y, so it is searched only
            // when xmin < h.X and ymin < h.Y. The east and north sides include equal coordinates,
            // so they are searched when xmax ≥ h.X or ymax ≥ h.Y. Example: node (5,5) with
            // rectangle [6,8]×[1,3] visits SE only.
            if (Less(xmin, h.X) && Less(ymin, h.Y))
            {
                Query2D(h.SW, rect);
            }
            if (Less(xmin, h.X) && !Less(ymax, h.Y))
            {
                Query2D(h.NW, rect);
            }

            if (!Less(xmax, h.X) && Less(ymin, h.Y))
            {
                Query2D(h.SE, rect);
            }
            if (!Less(xmax, h.X) && !Less(ymax, h.Y))
            {
                Query2D(h.NE, rect);
            }
        }
    }
}
