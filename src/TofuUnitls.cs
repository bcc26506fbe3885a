/// <summary>
/// Static lookup of preset floor obstacle x-positions for a layout index, with one table for dining
/// floors and one for street floors. Each call returns a new array, and dining indices 1 and 5
/// share a layout. An index with no entry, such as dining 6 or street 2, returns an empty array.
/// </summary>
public static class TofuUnitls
{
    // 取得地板上的障礙物
    public static float[] GetDinningFloorObstaclesPosCollction(int index)
    {
        switch (index)
        {
            case 1:
            case 5:
                return new float[] {140, 515, 894};
            case 2:
                return new float[] {515, 894};
            case 3:
                return new float[] {515};
            case 4:
                return new float[] {894};
            case 7:
                return new float[] {464, 728};
            case 8:
                return new float[] {464};
            case 9:
                return new float[] {140, 515};
            case 10:
                return new float[] { 728 };
            default:
                return new float[] {};
        }
    }

    public static float[] GetStreetFloorObstaclesPosCollction(int index)
    {
        switch (index)
        {
            case 1:
                return new float[] { 186, 486, 845 };
            case 4:
                return new float[] { 733 };
            default:
                return new float[] { };
        }
    }
}
