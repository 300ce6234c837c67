// Stands in for the app's back-end (tenant registration, /api calls, Azure Mobile Apps tables) and its wallet payment gateways.
using System.Text.Json;
using System.Text.Json.Nodes;
using static Lordalia.Server.ServerData;

namespace Lordalia.Server
{
    public static class ServerHost
    {
        static readonly string[] BillTables = { "BillMast", "BillTran", "BillPay" };
        /// <summary>SKUFANDBData's properties and the tables they carry.</summary>
        static readonly (string Name, string Table)[] MenuTables =
        {
            ("MenuRawLinkMasters", "MenuRawLinkMasterLocal"), ("MenuRawTakeAways", "MenuRawTakeAwayLocal"), ("MenuRawCyoMasters", "MenuRawCyoMasterLocal"),
            ("MenuRawCyoGroups", "MenuRawCyoGroupsLocal"), ("MenuRawCyoLevels", "MenuRawCyoLevelsLocal")
        };

        /// <summary>
        /// Builds the server on baseUrl with the rows of seedPath (default: seed.json beside the
        /// program). A tenant's back-end is {base}/{TenantId}, the TenantAPIUrl that registration
        /// hands out; the same routes also answer without that prefix, for all tenants.
        /// </summary>
        public static WebApplication Build(string baseUrl, string seedPath = null)
        {
            var builder = WebApplication.CreateBuilder();
            builder.WebHost.UseUrls(baseUrl);
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            var data = new ServerData(seedPath ?? Path.Combine(AppContext.BaseDirectory, "seed.json"));
            builder.Services.AddSingleton(data);
            var app = builder.Build();

            app.Use((ctx, next) =>
            {
                var parts = ctx.Request.Path.Value.Split('/', 3);
                lock (data)
                {
                    if (parts.Length == 3 && data.Table("TenantAPIURLInfo").Any(t => Eq(t, "TenantId", parts[1])))
                    {
                        ctx.Request.PathBase = "/" + parts[1];
                        ctx.Request.Path = "/" + parts[2];
                    }
                }
                return next();
            });
            app.UseRouting();

            // Reachability probe.
            app.MapGet("/", () => "Lordalia server");

            // Registration: the tenant's sign-up record, its TenantAPIUrl pointing here.
            app.MapGet("/{tenantId}", (string tenantId, HttpRequest req) =>
            {
                lock (data)
                {
                    var tenant = data.Table("TenantAPIURLInfo").FirstOrDefault(t => Eq(t, "TenantId", tenantId));
                    if (tenant == null) return Results.NotFound();
                    var row = tenant.DeepClone().AsObject();
                    Set(row, "TenantAPIUrl", $"{req.Scheme}://{req.Host}/{Str(tenant, "TenantId")}");
                    return Json(row);
                }
            });

            // Stores of a tenant, POS terminals of a store, login, and the POS's bill counter from the device.
            app.MapGet("/api/login/get", (HttpRequest req) =>
            {
                var q = req.Query;
                lock (data)
                {
                    if (q.ContainsKey("UserName")) return Login(q, data);
                    if (q.ContainsKey("strPosNo"))
                    {
                        var pos = data.Pos(q["strLocCode"], q["strPosNo"]);
                        if (pos != null && int.TryParse(q["billNo"], out var billNo) && billNo > Int(pos, "BillNo")) Set(pos, "BillNo", billNo.ToString());
                        return Json("1");
                    }
                    if (q.ContainsKey("strLocCode"))
                    {
                        return Json(data.Table("TransactionPOSCounter").Where(p => Eq(p, "TenantID", q["strTenantid"]) && Eq(p, "LocCode", q["strLocCode"]))
                            .Select(p => new { TenantId = Str(p, "TenantID"), LocCode = Str(p, "LocCode"), PosName = Str(p, "PosName"), PosNo = Int(p, "PosNo") }));
                    }
                    return Json(data.Table("StoreMaster").Where(s => Eq(s, "TenantId", q["strTenantId"]) && !Eq(s, "Inactive", "true"))
                        .Select(s => new { TenantId = Str(s, "TenantId"), LocCode = Str(s, "LocCode"), LocName = Str(s, "LocName") }));
                }
            });

            // POS settings or the bills of a POS; the APIResult goes out as a JSON string of a JSON string.
            app.MapGet("/api/SKUData/get", (HttpRequest req) =>
            {
                var q = req.Query;
                var type = q["Type"].ToString().ToLower();
                var result = new JsonObject { ["Type"] = type };
                lock (data)
                {
                    if (type == "transactionpos")
                    {
                        result["TransactionPOS"] = Ser(data.Table("TransactionPOSCounter").Where(p => Eq(p, "LocCode", q["LocCode"]) && (string.IsNullOrEmpty(q["PosNo"]) || Eq(p, "PosNo", q["PosNo"]))));
                    }
                    else if (type == "bill")
                    {
                        foreach (var table in BillTables)
                        {
                            result[table] = Ser(data.Table(table).Where(b => Eq(b, "LocCode", q["LocCode"]) && (string.IsNullOrEmpty(q["PosNo"]) || Eq(b, "PosMachineNo", q["PosNo"]))));
                        }
                    }
                }
                return Json(JsonSerializer.Serialize(result.ToJsonString(Options), Options));
            });

            // POS assignment. The app sends the store code as TenantID and the store name as LocCode.
            app.MapPost("/api/PosRegistration/InsertPOSDetails", async (HttpRequest req) =>
            {
                var body = (await JsonNode.ParseAsync(req.Body)).AsObject();
                lock (data)
                {
                    var pos = data.Pos(Str(body, "TenantID"), Str(body, "PosNo"));
                    if (pos == null) return Json("POS not found in this store");
                    var held = Str(pos, "DeviceUniqueId");
                    if (held != "" && held != Str(body, "DeviceUniqueId")) return Json("POS already assigned to another device");
                    Set(pos, "DeviceUniqueId", Str(body, "DeviceUniqueId"));
                    return Json("POS assigned successfully");
                }
            });

            // Masters of a store changed since strLastUpdateDate (all when blank); with
            // strMarketType, the food-and-beverage menu tables. Both go out as a JSON string.
            app.MapGet("/api/Values/get", (HttpRequest req) =>
            {
                var q = req.Query;
                string loc = q["strLocCode"], sku = q["strSKUCOde"];
                var since = Date(q["strLastUpdateDate"]);
                bool Changed(JsonObject r) => since == null || Date(Str(r, "ModifiedDate")) is not DateTime d || d > since;
                IEnumerable<JsonObject> Rows(string table) => data.Table(table).Where(r => Eq(r, "LocCode", loc) && Changed(r));
                var result = new JsonObject();
                lock (data)
                {
                    if (q.ContainsKey("strMarketType"))
                    {
                        foreach (var (name, table) in MenuTables) result[name] = Ser(Rows(table));
                        return Json(result.ToJsonString(Options));
                    }
                    var tenant = Str(data.Table("StoreMaster").FirstOrDefault(s => Eq(s, "LocCode", loc)) ?? new JsonObject(), "TenantId");
                    var last = data.Table("SKUDetailsLocal").Where(r => Eq(r, "LocCode", loc)).MaxBy(r => Date(Str(r, "ModifiedDate")));
                    result["SKUData"] = Ser(Rows("SKUDetailsLocal").Where(r => string.IsNullOrEmpty(sku) || Eq(r, "SkuCode", sku)));
                    result["SKUDate"] = JsonSerializer.Serialize(new { ServerDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), LastUpdatedSKUDate = last == null ? "" : Str(last, "ModifiedDate"), skucode = last == null ? "" : Str(last, "SkuCode") }, Options);
                    result["PaymentMasters"] = Ser(Rows("PaymentModeLocal"));
                    result["CustomerMasters"] = JsonSerializer.Serialize(data.Table("CustomerMaster").Where(c => Eq(c, "TenantId", tenant) && Changed(c)).Select(c => new
                    {
                        CustCode = Str(c, "Cust_Code"), FirstName = Str(c, "Cust_Name"), LastName = Str(c, "Cust_SurName"), LocCode = Str(c, "LocCode"),
                        MobileNo = Str(c, "MobileNumber"), EmailId = Str(c, "Email"), Combination = Str(c, "Cust_Name") + " " + Str(c, "MobileNumber"),
                        CustomerType = Credit(data, c).CustType
                    }), Options);
                    result["Promos"] = Ser(Rows("PromosLocal"));
                    result["SKUMultiPrice"] = Ser(Rows("SKUMultiPriceLocal"));
                    result["SKUBatch"] = Ser(Rows("SKU_batchLocal"));
                    result["InvoicePrinters"] = Ser(Rows("InvoicePrintDataLocal"));
                    result["UserModule"] = Ser(Rows("UserAccessLocal"));
                    result["StoreData"] = Ser(Rows("StoreMaster"));
                }
                return Json(result.ToJsonString(Options));
            });

            // Bill upload: keeps the rows as received and moves the POS bill counters on.
            app.MapPost("/api/TransactionSave/TransactionPost", async (HttpRequest req) =>
            {
                var body = (await JsonNode.ParseAsync(req.Body)).AsObject();
                lock (data)
                {
                    foreach (var table in BillTables)
                    {
                        foreach (var row in ParseRows(Str(body, table)))
                        {
                            if (table == "BillMast")
                            {
                                Set(row, "UpdateMaster", "Y");
                                var pos = data.Pos(Str(row, "LocCode"), Str(row, "PosMachineNo"));
                                if (pos != null && Int(row, "BillNo") > Int(pos, "BillNo")) Set(pos, "BillNo", Str(row, "BillNo"));
                            }
                            data.Upsert(table, row);
                        }
                    }
                }
                return Json("1");
            });

            // Audit upload.
            app.MapPost("/api/TransactionSave/AuditPost", async (HttpRequest req) =>
            {
                var body = (await JsonNode.ParseAsync(req.Body)).AsObject();
                lock (data) data.Table("AuditMobile").AddRange(ParseRows(Str(body, "AuditData")));
                return Json("1");
            });

            // Customer by mobile number with the credit still available; a JSON string of a list.
            app.MapGet("/api/CustomerAPI/Get", (HttpRequest req) =>
            {
                var tenant = Tenant(req);
                lock (data)
                {
                    return Json(JsonSerializer.Serialize(data.Table("CustomerMaster")
                        .Where(c => Eq(c, "MobileNumber", req.Query["MobileNo"]) && (tenant == "" || Eq(c, "TenantId", tenant)))
                        .Select(c => new
                        {
                            CustCode = Str(c, "Cust_Code"), FirstName = Str(c, "Cust_Name"), LastName = Str(c, "Cust_SurName"), MobileNo = Str(c, "MobileNumber"),
                            Credit(data, c).AvailableBalance, CustType = Credit(data, c).CustType
                        }), Options));
                }
            });

            // Azure Mobile Apps tables: pull (each parameter filters the field its name implies), insert, update.
            app.MapGet("/tables/{table}", (string table, HttpRequest req) =>
            {
                var tenant = Tenant(req);
                lock (data)
                {
                    // All rows that match are returned at once here, whereas an Azure Mobile Apps
                    // back-end applies the OData $filter and caps each page at its default page
                    // size.
                    var rows = data.Table(table).Where(r => tenant == "" || Prop(r, "TenantId") == null || Eq(r, "TenantId", tenant));
                    // Every query key, $top and $skip included, is taken here as a filter on the
                    // field it names, whereas an Azure Mobile Apps back-end reads OData options
                    // and ignores other parameters.
                    foreach (var (key, value) in req.Query)
                    {
                        var field = key.StartsWith("str", StringComparison.OrdinalIgnoreCase) ? key.Substring(3) : key;
                        if (field.Equals("Pos", StringComparison.OrdinalIgnoreCase)) field = "PosNo";
                        rows = rows.Where(r => Prop(r, field) == null || Eq(r, field, value));
                    }
                    var skip = int.TryParse(req.Query["$skip"], out var s) ? s : 0;
                    var top = int.TryParse(req.Query["$top"], out var t) ? t : int.MaxValue;
                    return Json(rows.Skip(skip).Take(top).ToList());
                }
            });
            // A row with an Id that already exists replaces the stored row, and the answer is 200;
            // an Azure Mobile Apps back-end answers 201 and refuses a duplicate Id with 409
            // Conflict. It also sets createdAt, updatedAt and version, which are not set here.
            app.MapPost("/tables/{table}", async (string table, HttpRequest req) =>
            {
                var row = (await JsonNode.ParseAsync(req.Body)).AsObject();
                lock (data)
                {
                    if (Str(row, "Id") == "") Set(row, "Id", Guid.NewGuid().ToString());
                    data.Upsert(table, row);
                    return Json(row);
                }
            });
            // The changes are merged with no version check and no new version, so this never
            // answers 412 as an Azure Mobile Apps back-end does when an If-Match version is stale.
            app.MapPatch("/tables/{table}/{id}", async (string table, string id, HttpRequest req) =>
            {
                var changes = (await JsonNode.ParseAsync(req.Body)).AsObject();
                lock (data)
                {
                    var row = data.Table(table).FirstOrDefault(r => Eq(r, "Id", id));
                    if (row == null) return Results.NotFound();
                    foreach (var change in changes.ToList()) Set(row, change.Key, change.Value?.DeepClone());
                    return Json(row);
                }
            });

            // Wallet gateways: a request is recorded unpaid; only MarkPaid makes its verify succeed.
            foreach (var gateway in new[] { "/PAYGW", "/RDEEP" })
            {
                app.MapGet(gateway + "/api/GetToken", () =>
                {
                    var token = Guid.NewGuid().ToString("N");
                    lock (data) data.Tokens.Add(token);
                    return Json(new { Token = token, TokenFile = "TF" + token.Substring(0, 8), Mesg = "Token issued" });
                });
                app.MapGet(gateway + "/api/AmazonPay", (HttpRequest req) =>
                {
                    var q = req.Query;
                    lock (data)
                    {
                        if (data.Tokens.Contains(q["Token"].ToString()) && q["ApiType"] == "P")
                        {
                            data.Payments[q["merchantTransactionId"].ToString()] = (q["customerIdValue"].ToString(), false);
                            return Json(new { Status = "PENDING", Mesg = "Payment request sent to customer", success = true, code = "PAYMENT_PENDING", transactionId = q["merchantTransactionId"].ToString(), mobileNumber = q["customerIdValue"].ToString() });
                        }
                        var paid = data.Tokens.Contains(q["Token"].ToString()) && data.Payments.TryGetValue(q["transactionId"].ToString(), out var payment) && payment.Paid;
                        return Json(new { Status = paid ? "SUCCESS" : "UNSUCCESS", Mesg = paid ? "Payment received" : "Payment not received", success = paid, code = paid ? "PAYMENT_SUCCESS" : "PAYMENT_UNSUCCESS", transactionId = q["transactionId"].ToString(), mobileNumber = q["PhoneNo"].ToString() });
                    }
                });
            }
            return app;
        }

        /// <summary>
        /// Test hook: the customer with this phone number pays every wallet request made for them
        /// so far. Returns false when there was none.
        /// </summary>
        public static bool MarkPaid(WebApplication app, string phoneNo)
        {
            var data = app.Services.GetRequiredService<ServerData>();
            lock (data)
            {
                var ids = data.Payments.Where(p => p.Value.Phone == phoneNo).Select(p => p.Key).ToList();
                foreach (var id in ids) data.Payments[id] = (phoneNo, true);
                return ids.Count > 0;
            }
        }

        /// <summary>Test hook: a copy of a table's rows as the server holds them now.</summary>
        public static List<JsonObject> Rows(WebApplication app, string table)
        {
            var data = app.Services.GetRequiredService<ServerData>();
            lock (data) return data.Table(table).Select(r => r.DeepClone().AsObject()).ToList();
        }

        /// <summary>Login: the user of that tenant and store with that password (and the POS, when one is given).</summary>
        static IResult Login(IQueryCollection q, ServerData data)
        {
            var user = data.Table("Users").FirstOrDefault(u => Eq(u, "TenantId", q["Tenantid"]) && Eq(u, "LocCode", q["LocCode"]) && Eq(u, "UserName", q["UserName"])
                && Str(u, "PassWord") == q["Password"].ToString() && Eq(u, "IsActive", "true"));
            var pos = data.Pos(q["LocCode"], q["PosNo"]);
            string loginRes = null, roleRes = null;
            if (user != null && (string.IsNullOrEmpty(q["PosNo"]) || pos != null))
            {
                var store = data.Table("StoreMaster").FirstOrDefault(s => Eq(s, "LocCode", q["LocCode"]));
                loginRes = JsonSerializer.Serialize(new
                {
                    UserId = Str(user, "UserId"), TenantID = Str(user, "TenantId"), LocCode = Str(user, "LocCode"), LocName = store == null ? "" : Str(store, "LocName"),
                    POSNo = pos == null ? "" : Str(pos, "PosNo"), PosName = pos == null ? "" : Str(pos, "PosName"),
                    UserName = Str(user, "UserName"), DisplayName = Str(user, "DisplayName"), Designation = Str(user, "Designation"),
                    LevelNo = Int(user, "LevelNo"), RoleId = Int(user, "RoleId"), EmailId = Str(user, "EmailId")
                }, Options);
                roleRes = Ser(data.Table("UserAccessLocal").Where(a => Eq(a, "UserId", Str(user, "UserId"))));
            }
            return Json(JsonSerializer.Serialize(new { LoginRes = loginRes, RoleRes = roleRes }, Options));
        }

        /// <summary>
        /// The customer's credit type and balance: the seed's balance less the credit receipts and
        /// the credit tenders of the customer's bills that the app has posted.
        /// </summary>
        static (string CustType, decimal AvailableBalance) Credit(ServerData data, JsonObject customer)
        {
            var credit = data.Table("CustomerCredit").FirstOrDefault(c => Eq(c, "CustCode", Str(customer, "Cust_Code")));
            var paid = data.Table("CreditReceipt").Where(r => Eq(r, "Cust_Code", Str(customer, "Cust_Code"))).Sum(r => decimal.Parse(Str(r, "PaidAmount"), System.Globalization.CultureInfo.InvariantCulture));
            paid += data.Table("BillPay").Where(p => data.Table("PaymentModeLocal").Any(m => Eq(m, "Code", Str(p, "PaymentCode")) && Eq(m, "PayGroup", "Credit"))
                && data.Table("BillMast").Any(b => Eq(b, "CustomerCode", Str(customer, "Cust_Code")) && new[] { "LocCode", "PosMachineNo", "BillNo" }.All(k => Eq(b, k, Str(p, k)))))
                .Sum(p => decimal.Parse(Str(p, "Amount"), System.Globalization.CultureInfo.InvariantCulture));
            return credit == null ? ("Regular", 0m) : (Str(credit, "CustType"), decimal.Parse(Str(credit, "AvailableBalance"), System.Globalization.CultureInfo.InvariantCulture) - paid);
        }

        static IEnumerable<JsonObject> ParseRows(string json) =>
            json == "" ? Enumerable.Empty<JsonObject>() : JsonNode.Parse(json).AsArray().Select(r => r.DeepClone().AsObject()).ToList();

        static string Tenant(HttpRequest req) => req.PathBase.Value?.Trim('/') ?? "";

        /// <summary>The value as JSON with the property names as written (no camel-casing).</summary>
        static IResult Json(object value) => Results.Text(JsonSerializer.Serialize(value, Options), "application/json");
    }
}
