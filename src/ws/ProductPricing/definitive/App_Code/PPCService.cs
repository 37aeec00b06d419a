/*
 * Implements the product pricing and configuration web service operations: product locations,
 * decoration colors, FOB points, charges, and the full configuration with part prices. Every
 * operation reads the request's inner object and runs stored procedures on one of two entity
 * contexts. Most operations then wrap a response object in its outer envelope. All operations
 * except getAvailableLocations first check wsVersion and then the id/password pair against
 * tbl_Customer, returning an ErrorMessage with a numeric code on the first failure.
 * getDecorationColors, getFobPoints and getConfigurationAndPricing then write one row per call to
 * tbl_zLogs through InsertLogs, which records the caller's IP taken from the current HTTP request.
 */
using System;
using PromoStandards.PPC.Contract;
using System.Linq;
using System.ServiceModel;
using System.Collections.Generic;
using System.Web;
using System.Data.Entity;
using ProductPricingAndConfiguration.App_Data;

namespace ProductPricingAndConfiguration
{
    /// <summary>
    /// Service implementation whose operations build their results from the stored procedures on db
    /// and db1, with no state kept between calls apart from the two contexts.
    /// </summary>
    public class PPCService : PricingAndConfigurationService
    {
        /// <summary>
        /// Context used for customer lookups, locations, FOB points, charges, and the tbl_zLogs
        /// table written by InsertLogs.
        /// </summary>
        private PromoStandardEntities1 db = new PromoStandardEntities1();
        /// <summary>
        /// Context used for the decoration and configuration-pricing procedures.
        /// </summary>
        private ForPricingConfiguration db1 = new ForPricingConfiguration();

        /// <summary>
        /// Returns the locations for a product without any version or credential check; each result
        /// row becomes one AvailableLocation in procedure order.
        /// </summary>
        public getAvailableLocationsResponse1 getAvailableLocations(getAvailableLocationsRequest1 request)
        {
            GetAvailableLocationsResponse response = new GetAvailableLocationsResponse();

            // productId is upper-cased before the call, so a null productId throws here, and
            // nothing in this method catches it.
            List<usp_GetLocation_Result> _AvailablelocationResult = db.usp_GetLocation(request.GetAvailableLocationsRequest.productId.ToUpper()).ToList();

            // The array is sized to the row count, and cntr_availloc advances once per row, so
            // every slot is filled.
            AvailableLocation[] _availlArray = new AvailableLocation[_AvailablelocationResult.Count];
            int cntr_availloc = 0;

            foreach (var itm in _AvailablelocationResult)
            {
                _availlArray[cntr_availloc] = new AvailableLocation()
                {
                    locationId = Convert.ToInt32(itm.LocationId),
                    locationName = itm.LocationName
                };
                cntr_availloc++;
            }

            response.AvailableLocationArray = _availlArray;

            return new getAvailableLocationsResponse1(response);
        }
        public getDecorationColorsResponse1 getDecorationColors(getDecorationColorsRequest1 request)
        {
           // id = the email of the customer
           // password = the password of the customer that match with the id
           
            //if errors occured then display the error message
            
            ErrorMessage errMsg = new ErrorMessage();
            GetDecorationColorsResponse response = new GetDecorationColorsResponse();
            List<tbl_Customer> customerCheck = null;

            // This query runs before the try block, so a failure here is not logged and propagates
            // to the caller.
            List<string> l = db1.usp_PriceCOnfig_DecorationMethod(request.GetDecorationColorsRequest.productId).ToList();
            #region "LOGS" 
            /* SAVETOLOGS */
            var logStatus = "success";
            // Built before validation so the same parameter summary can go to InsertLogs however
            // the try block ends.
            string paramsList = string.Format("ProductId: {0} | LocalizationCountry: {1} | LocalizationLanguage: {2}",
                request.GetDecorationColorsRequest.productId, request.GetDecorationColorsRequest.localizationCountry,
                request.GetDecorationColorsRequest.localizationLanguage);

            #endregion
            try
            {

                // Only the exact string "1.0.0" is accepted; anything else, including null,
                // returns code 115.
                if (request.GetDecorationColorsRequest.wsVersion != "1.0.0")
                {
                    errMsg.code = 115;
                    errMsg.description = "wsVersion not found";
                    response.ErrorMessage = errMsg;
                    return new getDecorationColorsResponse1(response);
                }

                // A null id returns code 110; otherwise the id is matched against customer Email,
                // an unknown one returns 100, and a password mismatch returns 105.
                if (request.GetDecorationColorsRequest.id != null)
                {
                    customerCheck = db.tbl_Customer.Where(c => c.Email == request.GetDecorationColorsRequest.id).ToList();
                    if (customerCheck.Count == 0)
                    {
                        errMsg.code = 100;
                        errMsg.description = ("ID " + request.GetDecorationColorsRequest.id + " not found.");
                        response.ErrorMessage = errMsg;
                        return new getDecorationColorsResponse1(response);
                    }

                    // When several customers share the email, only the first returned row's
                    // password is compared.
                    if (customerCheck[0].Password != request.GetDecorationColorsRequest.password)
                    {
                        errMsg.code = 105;
                        errMsg.description = ("Authentication Credentials failed");
                        response.ErrorMessage = errMsg;
                        return new getDecorationColorsResponse1(response);
                    }
                }
                else
                {
                    errMsg.code = 110;
                    errMsg.description = "Authentication Credentials Required";
                    response.ErrorMessage = errMsg;
                    return new getDecorationColorsResponse1(response);
                }


                GetDecorationColorsResponseDecorationColors _decorationColors = new GetDecorationColorsResponseDecorationColors();

                // l was fetched before authentication, but an empty list is only reported as 400
                // after the credentials pass.
                if (l.Count == 0)
                {
                    errMsg.code = 400;
                    errMsg.description = "productID not found";
                    response.ErrorMessage = errMsg;
                    return new getDecorationColorsResponse1(response);
                }
                else
                {
                    // Each string in l is passed to both the color procedure and the method
                    // procedure to build that entry's two arrays.
                    for (int j = 0; j < l.Count; j++)
                    {

                        List<usp_PriceConfig_DecorationMethod_ColorArray_Result> r = db1.usp_PriceConfig_DecorationMethod_ColorArray(l[j]).ToList();
                        Color[] _colorArray = new Color[r.Count];
                        for (int i = 0; i < r.Count; i++)
                        {
                            _colorArray[i] = new Color()
                            {
                                colorId = r[i].ColorID.ToString(),
                                colorName = r[i].Name
                            };

                        }

                        List<usp_PriceConfig_DecorationMethodArray_Result> m = db1.usp_PriceConfig_DecorationMethodArray(l[j]).ToList();
                        DecorationMethod[] _decoMeth = new DecorationMethod[m.Count];
                        for (int i = 0; i < m.Count; i++)
                        {
                            _decoMeth[i] = new DecorationMethod()
                            {
                                decorationId = Convert.ToInt32(m[i].ID),
                                decorationName = m[i].Name
                            };

                        }

                        // This assignment replaces _decorationColors on every pass, so the
                        // response carries only the entry built for the last element of l, always
                        // with locationId 1.
                        _decorationColors = new GetDecorationColorsResponseDecorationColors()
                        {
                            ColorArray = _colorArray,
                          
                            productId = l[j],
                            locationId = 1,
                            DecorationMethodArray = _decoMeth,
                            pmsMatch = true,
                            fullColor = false
                        };
                    }
                }

                response.DecorationColors = _decorationColors;

            }
            catch (Exception ex)
            {
                // logStatus is still "success" whenever an exception arrives, so the first branch
                // runs and the exception message is logged.
                if (logStatus.ToLower() == "success")
                    logStatus = ex.Message;
                else
                    logStatus = errMsg.description;
            }
            // Early returns above skip this step, so only a completed call, or an exception after
            // the customer lookup set customerCheck, is logged.
            if (customerCheck != null)
            {
                InsertLogs("PPC - getDecorationColors", logStatus, paramsList, request.GetDecorationColorsRequest.id);
            }

            return new getDecorationColorsResponse1(response);
        }
        /// <summary>
        /// Returns one FobPoint per row from usp_GetFobPoints for the upper-cased productId, after
        /// the same version and credential checks as getDecorationColors.
        /// </summary>
        public getFobPointsResponse1 getFobPoints(getFobPointsRequest1 request)
        {
           // id = the email of the customer
           // password = the password of the customer that match with the id
           // wsVersion = "1.0.0"

            //if errors occured then show the error message

            ErrorMessage errMsg = new ErrorMessage();
            GetFobPointsResponse response = new GetFobPointsResponse();
            List<tbl_Customer> customerCheck = null;


            #region "LOGS" 
            /* SAVETOLOGS */
            var logStatus = "success";
            string paramsList = string.Format("ProductId: {0} | LocalizationCountry: {1} | LocalizationLanguage: {2}",
                request.GetFobPointsRequest.productId, request.GetFobPointsRequest.localizationCountry,
                request.GetFobPointsRequest.localizationLanguage);
            #endregion
            try
            {
                if (request.GetFobPointsRequest.wsVersion != "1.0.0")
                {
                    errMsg.code = 115;
                    errMsg.description = "wsVersion not found";
                    response.ErrorMessage = errMsg;
                    return new getFobPointsResponse1(response);
                }

                if (request.GetFobPointsRequest.id != null)
                {
                    customerCheck = db.tbl_Customer.Where(c => c.Email == request.GetFobPointsRequest.id).ToList();
                    if (customerCheck.Count == 0)
                    {
                        errMsg.code = 100;
                        errMsg.description = ("ID " + request.GetFobPointsRequest.id + " not found.");
                        response.ErrorMessage = errMsg;
                        return new getFobPointsResponse1(response);
                    }

                    if (customerCheck[0].Password != request.GetFobPointsRequest.password)
                    {
                        errMsg.code = 105;
                        errMsg.description = ("Authentication Credentials failed");
                        response.ErrorMessage = errMsg;
                        return new getFobPointsResponse1(response);
                    }
                }
                else
                {
                    errMsg.code = 110;
                    errMsg.description = "Authentication Credentials Required";
                    response.ErrorMessage = errMsg;
                    return new getFobPointsResponse1(response);
                }

                // A null productId throws inside the try; the catch logs the message, and the
                // response goes back with neither FobPointArray nor ErrorMessage set.
                List<usp_GetFobPoints_Result> FOB = db.usp_GetFobPoints(request.GetFobPointsRequest.productId.ToUpper()).ToList();
                // The three arrays run in parallel, indexed by cntr_fobpoint, so slot n of each
                // belongs to row n.
                Product[] productArray = new Product[FOB.Count];
                CurrencySupported[] currSuppArray = new CurrencySupported[FOB.Count];
                FobPoint[] fobpointArray = new FobPoint[FOB.Count];
                
                // An empty result is reported as code 400, and the method returns before logging.
                if(FOB.Count == 0)
                {
                    errMsg.code = 400;
                    errMsg.description = "productID not found";
                    response.ErrorMessage = errMsg;
                    return new getFobPointsResponse1(response);
                }
                else
                {
                    int cntr_fobpoint = 0;


                    foreach (var itm in FOB)
                        {
                            productArray[cntr_fobpoint] = new Product()
                            {
                                productId = itm.productID
                            };
                            // Every FOB point is given USD as its only supported currency.
                            currSuppArray[cntr_fobpoint] = new CurrencySupported()
                            {
                                currency = CurrencyCodeType.USD
                            };
                            // FobPostalCode is converted with ToString, so whatever type the
                            // procedure returns ends up as its text form.
                            fobpointArray[cntr_fobpoint] = new FobPoint()
                            {
                                fobId = itm.FobId, fobCity = itm.fobCity, fobCountry = itm.fobCountry, fobPostalCode = itm.FobPostalCode.ToString(), fobState = itm.fobState
                            };

                            // Each FOB point gets one-element arrays, so three rows for a product
                            // yield three FOB points, each listing only its own row's currency and
                            // productID.
                            fobpointArray[cntr_fobpoint].CurrencySupportedArray = new CurrencySupported[]
                            {
                                currSuppArray[cntr_fobpoint]
                            };

                            fobpointArray[cntr_fobpoint].ProductArray = new Product[]
                            {
                                productArray[cntr_fobpoint]
                            };

                            cntr_fobpoint++;
                        }
                        response.FobPointArray = fobpointArray;
                    
                }
             
            }
            

            
            catch (Exception ex)
            {
                // Same logic as in getDecorationColors: logStatus is still "success" here, so the
                // exception message is what gets logged.
                if (logStatus.ToLower() == "success") logStatus = ex.Message;
                else logStatus = errMsg.description;
            }
            if (customerCheck != null)
            {
                InsertLogs("PPC - Fob", logStatus, paramsList, request.GetFobPointsRequest.id);
            }

            return new getFobPointsResponse1(response);
        }

        /// <summary>
        /// Runs the version and credential checks and then lists charges; it has no try block and
        /// calls no logging, so any exception propagates.
        /// </summary>
        public getAvailableChargesResponse1 getAvailableCharges(getAvailableChargesRequest1 request)
        {
            // id = the email of the customer
            // password = the password of the customer that match with the id
            // wsVersion = "1.0.0"

            //if errors occured then show the error message
            GetAvailableChargesResponse response = new GetAvailableChargesResponse();
            ErrorMessage errMsg = new ErrorMessage();
            List<tbl_Customer> customerCheck = null;

            if (request.GetAvailableChargesRequest.wsVersion != "1.0.0")
            {
                errMsg.code = 115;
                errMsg.description = "wsVersion not found";
                response.ErrorMessage = errMsg;
                return new getAvailableChargesResponse1(response);
            }
            if (request.GetAvailableChargesRequest.id != null)
            {
                customerCheck = db.tbl_Customer.Where(c => c.Email == request.GetAvailableChargesRequest.id).ToList();
                if (customerCheck.Count == 0)
                {
                    errMsg.code = 100;
                    errMsg.description = ("ID " + request.GetAvailableChargesRequest.id + " not found.");
                    response.ErrorMessage = errMsg;
                    return new getAvailableChargesResponse1(response);
                }

                if (customerCheck[0].Password != request.GetAvailableChargesRequest.password)
                {
                    errMsg.code = 105;
                    errMsg.description = ("Authentication Credentials failed");
                    response.ErrorMessage = errMsg;
                    return new getAvailableChargesResponse1(response);
                }
            }
            else
            {
                errMsg.code = 110;
                errMsg.description = "Authentication Credentials Required";
                response.ErrorMessage = errMsg;
                return new getAvailableChargesResponse1(response);
            }

            // The null-conditional operator lets a null productId reach the procedure as null
            // instead of throwing.
            List<usp_GetCharges_Result> AvailableChargeResult = db.usp_GetCharges(request.GetAvailableChargesRequest.productId?.ToUpper()).ToList();

            AvailableCharge[] availableChargeArray = new AvailableCharge[AvailableChargeResult.Count];
            int cntrAvailableCharge = 0;

            foreach (var itm in AvailableChargeResult)
            {
                // Every charge is labelled chargeType.Setup, whatever the row contains.
                availableChargeArray[cntrAvailableCharge] = new AvailableCharge()
                {
                    chargeId = Convert.ToInt32(itm.ChargeID),
                    chargeName = itm.ChargeName,
                    chargeType = chargeType.Setup,
                    chargeDescription = itm.ChargeDescription
                };
                cntrAvailableCharge++;
            }

            response.AvailableChargeArray = availableChargeArray;

            return new getAvailableChargesResponse1(response);
        }
        /// <summary>
        /// Builds one Configuration holding the product's parts with discounted, currency-adjusted
        /// price breaks, one FOB entry and a single default location carrying all decorations.
        /// Every call that passes the credential checks is logged.
        /// </summary>
        public getConfigurationAndPricingResponse1 getConfigurationAndPricing(getConfigurationAndPricingRequest1 request)
        {

            ////////////////////////////////////
            // - Configuration SECTION 
            /////////////////////////////////

            List<usp_GetConfigPart_Result> partResult = db1.usp_GetConfigPart(request.GetConfigurationAndPricingRequest.productId.ToUpper()).ToList();        //populate how many partID  
            // This FOB query takes no product or fobId argument, so every product gets the same
            // FOB result.
            List<usp_configFOB_Result> fobResult = db1.usp_configFOB().ToList();
            List<usp_DecorateArrayPPC_Result> decoResult = db1.usp_DecorateArrayPPC(request.GetConfigurationAndPricingRequest.productId.ToUpper()).ToList();

            GetConfigurationAndPricingResponse response = new GetConfigurationAndPricingResponse();
            ErrorMessage errMsg = new ErrorMessage();
            Configuration config = new Configuration();
            List<tbl_Customer> customerCheck = null;
            // Each array is sized from its query result; partLoc and location always hold exactly
            // one element.
            Part[] part = new Part[partResult.Count];
            FobArrayFob[] fobArray = new FobArrayFob[fobResult.Count];
            PartLocationId[] partLoc = new PartLocationId[1];
            Location[] location = new Location[1];
            Decoration[] decorationArray = new Decoration[decoResult.Count];

            // Applied to every price whenever the requested currency is not "USD".
            double usdToCadRate = 1.26;
            // The currency enum's name is compared as text at the pricing step.
            var curType = request.GetConfigurationAndPricingRequest.currency.ToString();
            // Set only in the catch, so the log call can choose between the error description and
            // "Success".
            bool estatus = false;
            #region "LOGS" 
            /* SAVETOLOGS */
            string paramsList = string.Format("ProductId: {0} | PartId: {1} | Currency: {2} | FobID: {3} | PriceType: {4} | LocalizationCountry: {5} | LocalizationLanguage: {6} | ConfigurationType: {7}",
                request.GetConfigurationAndPricingRequest.productId,
                request.GetConfigurationAndPricingRequest.partId,
                request.GetConfigurationAndPricingRequest.currency,
                request.GetConfigurationAndPricingRequest.fobId,
                request.GetConfigurationAndPricingRequest.priceType,
                request.GetConfigurationAndPricingRequest.localizationCountry,
                request.GetConfigurationAndPricingRequest.localizationLanguage,
                request.GetConfigurationAndPricingRequest.configurationType);
            #endregion
            try
            {
                if (request.GetConfigurationAndPricingRequest.wsVersion != "1.0.0")
                {
                    errMsg.code = 115;
                    errMsg.description = "wsVersion not found";
                    response.ErrorMessage = errMsg;
                    return new getConfigurationAndPricingResponse1(response);
                }
                if (request.GetConfigurationAndPricingRequest.id != null)
                {
                    customerCheck = db.tbl_Customer.Where(c => c.Email == request.GetConfigurationAndPricingRequest.id).ToList();
                    if (customerCheck.Count == 0)
                    {
                        errMsg.code = 100;
                        errMsg.description = ("ID " + request.GetConfigurationAndPricingRequest.id + " not found.");
                        response.ErrorMessage = errMsg;
                        return new getConfigurationAndPricingResponse1(response);
                    }

                    if (customerCheck[0].Password != request.GetConfigurationAndPricingRequest.password)
                    {
                        errMsg.code = 105;
                        errMsg.description = ("Authentication Credentials failed");
                        response.ErrorMessage = errMsg;
                        return new getConfigurationAndPricingResponse1(response);
                    }
                }
                else
                {
                    errMsg.code = 110;
                    errMsg.description = "Authentication Credentials Required";
                    response.ErrorMessage = errMsg;
                    return new getConfigurationAndPricingResponse1(response);
                }


                // Only the first FOB row is used, so slots after it stay null; with no FOB rows
                // this indexing throws, and the catch returns code 999.
                fobArray[0] = new FobArrayFob()
                {
                    fobId = fobResult[0].FobID,
                    fobPostalCode = fobResult[0].PostalCode
                };

                // This single PartLocationId array is shared by every Part built below.
                partLoc[0] = new PartLocationId()
                {
                    locationId = 1
                };


                //Decoration, Location 
                int cnter = 0;

                // Each decoration row becomes one Decoration in inches, marked as default and not
                // substitutable, all of them under location 1.
                foreach (var itm in decoResult)
                {
                    decorationArray[cnter] = new Decoration()
                    {
                        decorationId = itm.ID,
                        decorationName = itm.decorationName,
                        decorationGeometry = itm.decorationGeometry,
                        decorationHeight = itm.HEIGHT,
                        decorationWidth = itm.WIDTH,
                        decorationDiameter = itm.DIAMETER,
                        decorationUom = decorationUom.Inches,
                        allowSubForDefaultLocation = false,
                        allowSubForDefaultMethod = false,
                        defaultDecoration = true
                    };

                    cnter++;
                }

                // One fixed location, id 1 named "Default", receives the whole decoration array
                // and allows exactly one decoration.
                location[0] = new Location()
                {
                    locationId = 1,
                    locationName = "Default",
                    DecorationArray = decorationArray,
                    decorationsIncluded = 1,
                    defaultLocation = true,
                    maxDecoration = 1,
                    minDecoration = 1
                };


                int ctn = 0;
                foreach (var itm in partResult)
                {
                    // Runs one price query per part, keyed by the upper-cased part id, giving one
                    // PartPrice per quantity break.
                    List<usp_GetConfigPartPrice_Result> partPrice = db1.usp_GetConfigPartPrice(itm.partid.ToUpper()).ToList();
                    PartPrice[] partPriceArray = new PartPrice[partPrice.Count];
                    double discPercent = 1.00;

                    var discountType = request.GetConfigurationAndPricingRequest.priceType.ToString();

                    for (int i = 0; i < partPrice.Count; i++)
                    {
                        // Discount codes apply only when priceType is Net or Customer: C keeps 60%
                        // of the price, A keeps 50%, G keeps 80%, and any other code or price type
                        // keeps the full price.
                        if (discountType == "Net" || discountType == "Customer")
                        {
                            if (partPrice[i].DiscountCode == "C")
                            {
                                discPercent = 0.60;
                            }
                            else if (partPrice[i].DiscountCode == "A")
                            {
                                discPercent = 0.50;
                            }
                            else if (partPrice[i].DiscountCode == "G")
                            {
                                discPercent = 0.80;
                            }
                            else
                            {
                                discPercent = 1.00;
                            }
                        }
                        else
                        {
                            discPercent = 1.00;
                        }

                        double getPrice = 0;

                        // Stored prices are used as-is for USD; for any other currency they are
                        // multiplied by usdToCadRate.
                        if (curType == "USD")
                        {
                            getPrice = Convert.ToDouble(partPrice[i].Price);
                        }
                        else
                        {
                            getPrice = Convert.ToDouble(partPrice[i].Price) * usdToCadRate;
                        }

                        // Example: price 10.00 with code C under a Net request is 6.00 in USD or
                        // 10 × 1.26 × 0.60 = 7.56 otherwise. The date strings are parsed with the
                        // current thread culture and cover 1 January to 31 December of the
                        // server's current year.
                        partPriceArray[i] = new PartPrice()
                        {
                            minQuantity = Convert.ToInt32(partPrice[i].BreakFrom),
                            price = Convert.ToDecimal(getPrice * discPercent),
                            discountCode = partPrice[i].DiscountCode,
                            priceUom = PartPricePriceUom.EA,
                            priceEffectiveDate = Convert.ToDateTime("01/01/" + DateTime.Now.Year.ToString()),
                            priceExpiryDate = Convert.ToDateTime("12/31/" + DateTime.Now.Year.ToString())
                        };
                    }

                    // ctn advances once per part row, matching the array sized from partResult.
                    part[ctn] = new Part()
                    {
                        partId = itm.partid,
                        partDescription = itm.partdesc,
                        PartPriceArray = partPriceArray,
                        partGroup = itm.partGroup,
                        nextPartGroupSpecified = true,
                        partGroupRequired = Convert.ToBoolean(itm.partGroupRequired),
                        partGroupDescription = itm.partGroupDescription,
                        ratio = (decimal)itm.ratio,
                        defaultPart = itm.defaultPart,
                        LocationIdArray = partLoc
                    };
                    ctn++;
                }


                // When the product has no parts, PartArray is sent as null instead of an empty
                // array.
                config = new Configuration()
                {
                    PartArray = (part.Length == 0) ? null : part,
                    FobArray = fobArray,
                    LocationArray = location,
                    productId = request.GetConfigurationAndPricingRequest.productId,
                    currency = request.GetConfigurationAndPricingRequest.currency,
                    priceType = request.GetConfigurationAndPricingRequest.priceType
                };

                response.Configuration = config;
            }

            catch (Exception ex)
            {
                // Any exception after the early checks, including the FOB indexing case, replaces
                // the response error with code 999 and flags estatus.
                SendErrors(ex, paramsList);
                estatus = true;
                response.ErrorMessage = new ErrorMessage()
                {
                    code = 999,
                    description = "General Error – Contact the System Service Provider"
                };
            }
            // Reached on success or after the catch, but not after the early validation returns.
            InsertLogs("Product Pricing and Configuration", (estatus == true) ? response.ErrorMessage.description : "Success", paramsList, request.GetConfigurationAndPricingRequest.id);

            return new getConfigurationAndPricingResponse1(response);
        }
        /// <summary>
        /// Returns the first entry of X-Forwarded-For when that header is present, otherwise
        /// REMOTE_ADDR; it needs a live HttpContext.Current.
        /// </summary>
        protected string GetIPAddress()
        {
            HttpContext context = HttpContext.Current;
            string ip = context.Request.ServerVariables["HTTP_X_FORWARDED_FOR"];
            if (!string.IsNullOrEmpty(ip))
            {
                // Split always yields at least one element, so a non-empty header always returns
                // its text before the first comma.
                string[] ipRange = ip.Split(',');
                if (ipRange.Length != 0)
                {
                    return ipRange[0];
                }
            }

            return context.Request.ServerVariables["REMOTE_ADDR"];
        }

        public void SendErrors(Exception ex, string param)
        {
        }
        /// <summary>
        /// Adds one tbl_zLogs row with the caller IP and the server's local time, then saves it at
        /// once through db.
        /// </summary>
        public void InsertLogs(string webservice, string logs, string param, string email)
        {
            DbSet<tbl_zLogs> loger = db.Set<tbl_zLogs>();
            loger.Add(new tbl_zLogs()
            {
                Web_Service = webservice,
                Logs = logs,
                Parameters = param,
                CustomerEmail = email,
                IP_Source = GetIPAddress(),
                Date_Created = DateTime.Now

            });
            // SaveChanges commits every pending change on db, not only this log row.
            db.SaveChanges();
        }
    }
}
