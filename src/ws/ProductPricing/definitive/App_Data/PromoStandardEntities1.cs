/*
 * A second Entity Framework 6 context on its own connection string. It holds the customer and log
 * tables as DbSets, plus raw-SQL reads of one product's locations, FOB points and charges. As in
 * the other context, the initializer is cleared, so the schema must exist beforehand. Each
 * SqlQuery runs on enumeration, with productId passed as parameter p0.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration.Conventions;

namespace ProductPricingAndConfiguration.App_Data
{
    public class PromoStandardEntities1 : DbContext
    {
        static PromoStandardEntities1()
        {
            Database.SetInitializer<PromoStandardEntities1>(null);
        }

        public PromoStandardEntities1() : base("name=PromoStandardEntities1")
        {
        }

        public virtual DbSet<tbl_Customer> tbl_Customer { get; set; }
        public virtual DbSet<tbl_zLogs> tbl_zLogs { get; set; }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Keeps table names equal to the class names, tbl_Customer and tbl_zLogs, which the
            // tests' SQL also uses; otherwise EF would look for pluralized names.
            modelBuilder.Conventions.Remove<PluralizingTableNameConvention>();
        }

        public virtual IEnumerable<usp_GetLocation_Result> usp_GetLocation(string productId)
        {
            return Database.SqlQuery<usp_GetLocation_Result>("SELECT * FROM Location WHERE ProductId = @p0", productId);
        }

        public virtual IEnumerable<usp_GetFobPoints_Result> usp_GetFobPoints(string productId)
        {
            return Database.SqlQuery<usp_GetFobPoints_Result>("SELECT * FROM FobPoint WHERE productID = @p0", productId);
        }

        public virtual IEnumerable<usp_GetCharges_Result> usp_GetCharges(string productId)
        {
            return Database.SqlQuery<usp_GetCharges_Result>("SELECT * FROM Charge WHERE ProductId = @p0", productId);
        }
    }

    public class tbl_Customer
    {
        /// <summary>
        /// By EF's naming convention, ID is the key.
        /// </summary>
        public long ID { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
    }

    public class tbl_zLogs
    {
        public long ID { get; set; }
        public string Web_Service { get; set; }
        public string Logs { get; set; }
        public string Parameters { get; set; }
        public string CustomerEmail { get; set; }
        public string IP_Source { get; set; }
        /// <summary>
        /// This DateTime is not nullable, so every log row needs a creation date.
        /// </summary>
        public DateTime Date_Created { get; set; }
    }

    public class usp_GetLocation_Result
    {
        public Nullable<int> LocationId { get; set; }
        public string LocationName { get; set; }
    }

    public class usp_GetFobPoints_Result
    {
        public string productID { get; set; }
        public string FobId { get; set; }
        public string fobCity { get; set; }
        public string fobState { get; set; }
        /// <summary>
        /// A non-nullable int: the column must hold a number and never NULL, or materialization
        /// fails.
        /// </summary>
        public int FobPostalCode { get; set; }
        public string fobCountry { get; set; }
    }

    public class usp_GetCharges_Result
    {
        public Nullable<int> ChargeID { get; set; }
        public string ChargeName { get; set; }
        public string ChargeDescription { get; set; }
    }
}
