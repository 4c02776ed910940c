/*
 * Each instance carries one fixed uint ID. Because the constructor is private, the static fields
 * below are the only instances, so code can compare them by reference.
 */
namespace Ixtador
{
    /// <summary>
    /// A data table parameter; its ID names the table column.
    /// </summary>
    public sealed class DataParamType
    {
        public static readonly DataParamType eCommonNodeNum = new DataParamType(1);
        public static readonly DataParamType eCommonGaussPointNum = new DataParamType(2);
        public static readonly DataParamType eCommonElemNum = new DataParamType(3);
        public static readonly DataParamType eCommonElemNodeNum = new DataParamType(4);
        public static readonly DataParamType eXCoord = new DataParamType(5);
        public static readonly DataParamType eYCoord = new DataParamType(6);
        public static readonly DataParamType eZCoord = new DataParamType(7);

        /// <summary>
        /// Private, so the seven fields are the only DataParamType values, with IDs 1 to 7.
        /// </summary>
        private DataParamType(uint id)
        {
            ID = id;
        }

        public uint ID { get; }
    }
}
