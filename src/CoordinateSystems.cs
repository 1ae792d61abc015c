namespace mm
{
    /*
    This class contains methods and constants for common coordinate systems.
     */
    public class CoordinateSystems
    {
        /// <summary>
        /// Holds no members yet, so instances carry no state.
        /// </summary>
        public CoordinateSystems() { }
    }
}
