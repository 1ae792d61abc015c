/*
 * Point-picking action that reports its point in world coordinates and returns false from Parse
 * for every typed string.
 */
using VectorDraw.Actions;
using VectorDraw.Geometry;

namespace mm
{
    internal sealed class ActionSketchStart : ActionGetPoint
    {
        public ActionSketchStart()
        {
            ValuePointCS = ValuePointCoordinateSystem.world;
        }

        public override bool Parse(string value, VectorDraw.Geometry.Matrix user2world, LUnits lunits, AUnits aunits)
        {
            return false;
        }
    }
}
