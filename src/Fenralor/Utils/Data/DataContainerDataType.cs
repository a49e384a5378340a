namespace Fenralor.Utils.Data
{
    /// <summary>
    /// Simple enum to specify the data type of a data container.
    /// </summary>
    public enum DataContainerDataType
    {
        /// <summary>
        /// None is 0; each _Array member equals its scalar kind plus 4.
        /// </summary>
        None,
        String,
        Bool,
        Double,
        DataContainer,
        String_Array,
        Bool_Array,
        Double_Array,
        DataContainer_Array,
    }
}
