/*
 * An Entity Framework 6 context that reads pricing and configuration rows with raw SQL. Each
 * method runs one parameterized SELECT and maps the columns by name onto a result class. Each
 * query runs when the caller enumerates the returned sequence, and again on every later
 * enumeration.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;

namespace ProductPricingAndConfiguration.App_Data
{
    public class ForPricingConfiguration : DbContext
    {
        static ForPricingConfiguration()
        {
            // A null initializer stops EF from creating or checking the schema, so the tables must
            // already exist; the tests build them from PromoStandard.sql.
            Database.SetInitializer<ForPricingConfiguration>(null);
        }

        /// <summary>
        /// The name= form reads the connection string from the configuration entry of this name. A
        /// missing entry is an error rather than a fall-back to a default database.
        /// </summary>
        public ForPricingConfiguration() : base("name=ForPricingConfiguration")
        {
        }

        public virtual IEnumerable<string> usp_PriceCOnfig_DecorationMethod(string productId)
        {
            // @p0 is EF's name for the first argument, which is sent as a parameter rather than
            // pasted into the SQL. The result holds the matching product codes and is empty when
            // none match.
            return Database.SqlQuery<string>("SELECT productcode FROM Product WHERE productcode = @p0", productId);
        }

        public virtual IEnumerable<usp_PriceConfig_DecorationMethod_ColorArray_Result> usp_PriceConfig_DecorationMethod_ColorArray(string productCode)
        {
            return Database.SqlQuery<usp_PriceConfig_DecorationMethod_ColorArray_Result>("SELECT * FROM Color WHERE ProductCode = @p0", productCode);
        }

        public virtual IEnumerable<usp_PriceConfig_DecorationMethodArray_Result> usp_PriceConfig_DecorationMethodArray(string productCode)
        {
            return Database.SqlQuery<usp_PriceConfig_DecorationMethodArray_Result>("SELECT * FROM DecorationMethod WHERE ProductCode = @p0", productCode);
        }

        public virtual IEnumerable<usp_GetConfigPart_Result> usp_GetConfigPart(string productId)
        {
            return Database.SqlQuery<usp_GetConfigPart_Result>("SELECT * FROM Part WHERE ProductId = @p0", productId);
        }

        /// <summary>
        /// There is no filter here: every Fob row comes back.
        /// </summary>
        public virtual IEnumerable<usp_configFOB_Result> usp_configFOB()
        {
            return Database.SqlQuery<usp_configFOB_Result>("SELECT * FROM Fob");
        }

        public virtual IEnumerable<usp_DecorateArrayPPC_Result> usp_DecorateArrayPPC(string productId)
        {
            return Database.SqlQuery<usp_DecorateArrayPPC_Result>("SELECT * FROM Decoration WHERE ProductCode = @p0", productId);
        }

        public virtual IEnumerable<usp_GetConfigPartPrice_Result> usp_GetConfigPartPrice(string partId)
        {
            return Database.SqlQuery<usp_GetConfigPartPrice_Result>("SELECT * FROM PartPrice WHERE partid = @p0", partId);
        }
    }

    public class usp_GetConfigPart_Result
    {
        public string partid { get; set; }
        public string partdesc { get; set; }
        /// <summary>
        /// partGroup is not nullable, so a NULL in that column makes materialization fail; the
        /// Nullable members accept NULL.
        /// </summary>
        public int partGroup { get; set; }
        public Nullable<bool> partGroupRequired { get; set; }
        public string partGroupDescription { get; set; }
        public Nullable<decimal> ratio { get; set; }
        public Nullable<bool> defaultPart { get; set; }
    }

    public class usp_GetConfigPartPrice_Result
    {
        public Nullable<int> BreakFrom { get; set; }
        public Nullable<decimal> Price { get; set; }
        public string DiscountCode { get; set; }
    }
}
