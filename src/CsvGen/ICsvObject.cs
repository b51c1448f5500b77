/*
 * Contract for objects that render themselves as CSV: one string of headers and one string of
 * data.
 */
namespace CsvGen
{
    public interface ICsvObject
    {
        string GetCsvHeaders();
        string GetData();
    }
}
