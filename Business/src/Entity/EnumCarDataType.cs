/*
 * Levels of the car catalogue pickers, in the order they narrow the choice (CarQuery.View), and
 * the kind of car part asked for (CarQuery.Part).
 */
namespace Business.Entity
{
    public enum EnumCarDataType
    {
        Category = 0,
        Brand = 1,
        Series = 2,
        Year = 3,
        Model = 4
    }

    public enum EnumCarPartType
    {
    }
}
