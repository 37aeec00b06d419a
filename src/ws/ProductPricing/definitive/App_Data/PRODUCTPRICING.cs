/*
 * Row shapes for the pricing-configuration stored procedures, filled by the entity context and
 * read field by field in the service when it builds its responses.
 */
using System;

namespace ProductPricingAndConfiguration.App_Data
{

    /// <summary>
    /// One FOB row; the configuration response reads only the first row's two values.
    /// </summary>
    public class usp_configFOB_Result
    {

        public string FobID { get; set; }
        public string PostalCode { get; set; }


    }

    /// <summary>
    /// One decoration row; ID, name, geometry and the nullable sizes are copied into each
    /// Decoration.
    /// </summary>
    public class usp_DecorateArrayPPC_Result
    {
        public string ProductCode { get; set; }
        public string decorationName { get; set; }
        public string decorationGeometry { get; set; }
        public Nullable<decimal> WIDTH { get; set; }
        public Nullable<decimal> HEIGHT { get; set; }
        public Nullable<decimal> DIAMETER { get; set; }
        public string allowSubForDefaultLocation { get; set; }
        public string allowSubForDefaultMethod { get; set; }
        public string DefaultDecoration { get; set; }
        public int ID { get; set; }
    }


    public class usp_PriceCOnfig_DecorationMethod
    {
        public string productcode { get; set; }
    }
    public class usp_PriceConfig_DecorationMethodArray_Result
    {

        /// <summary>
        /// Nullable, so Convert.ToInt32 in the service turns a null ID into 0.
        /// </summary>
        public Nullable<int> ID { get; set; }
        public string Name { get; set; }
        public string ProductCode { get; set; }
    }
    public class usp_PriceConfig_DecorationMethod_ColorArray_Result
    {
        public int ProductID { get; set; }
        public string ProductCode { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// Sent to callers as text through ToString.
        /// </summary>
        public int ColorID { get; set; }
    }

}
