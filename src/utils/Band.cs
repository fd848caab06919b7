/*
 * Holds one equalizer band as an index plus a level, compared by content. AudioSettings converts
 * bands to and from grid cells, and presets list seven of them.
 */
namespace LanroNo.utils
{
    public class Band
    {
        public int Frequency { get; set; }

        public int Level { get; set; }

        /// <summary>
        /// Leaves both values at 0. The public setters allow filling them in later.
        /// </summary>
        public Band()
        { }

        public Band(int frequency, int level)
        {
            Frequency = frequency;
            Level = level;
        }

        // override object.Equals
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            Band p = obj as Band;
            if (p == null)
            {
                return false;
            }

            return (Frequency == p.Frequency) && (Level == p.Level);
        }

        // Special implementation to be called by custom Equals override
        public bool Equals(Band p)
        {
            if (p == null)
            {
                return false;
            }

            return (Frequency == p.Frequency) && (Level == p.Level);
        }

        // override object.GetHashCode
        public override int GetHashCode()
        {
            // Equal bands always hash equal because the hash uses the same two properties as
            // Equals. Example: Band(2, 200) gives 2 ^ 200 = 202. Both properties have public
            // setters, so a band must not change while it is a key in a hash-based collection.
            return Frequency ^ Level;
        }
    }
}
