// The type of UIManager's ds field, which nothing fills yet.
public class DataStore
{
}
