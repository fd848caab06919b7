/*
 * A grid cell whose column and row are fixed by the constructor and compared by value.
 */
namespace LanroNo.utils
{
    public class GridItem
    {
        public int Column { get; private set; }

        public int Row { get; private set; }

        public GridItem(int column, int row)
        {
            Column = column;
            Row = row;
        }

        // override object.Equals
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            GridItem p = obj as GridItem;
            if (p == null)
            {
                return false;
            }

            return (Column == p.Column) && (Row == p.Row);
        }

        // Special implementation to be called by custom Equals override
        public bool Equals(GridItem p)
        {
            if (p == null)
            {
                return false;
            }

            return (Column == p.Column) && (Row == p.Row);
        }

        // override object.GetHashCode
        public override int GetHashCode()
        {
            // Example: (3, 18) hashes to 3 ^ 18 = 17. The swapped cell (18, 3) gets the same hash,
            // but Equals still tells the two apart.
            return Column ^ Row;
        }
    }
}
