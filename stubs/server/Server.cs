// Local stand-in for the three HTTP services the programs call: DpManage under /dpmanage, Quote
// under /quote and China under /china (protocol.md B-D). It answers from its own data files
// (catalog.xml, tables/, users.xml, advert/), builds the zips it names into the FTP folder
// <work>/ftp, and keeps favourites, export records and its log in the work folder. Sign-in is a
// plain stand-in: it checks the account and password against users.xml and answers what that
// file says.
// Usage: mono Server.exe <port> <data folder> <work folder> <ftp address of <work>/ftp>
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Newtonsoft.Json;

static class Server
{
    static string data, work, ftpRoot, ftpBase;
    static readonly object sync = new object();
    static readonly string[] periods = { "", "年度数据", "月度数据", "周度数据", "日度数据", "季度数据" };

    static void Main(string[] args)
    {
        data = Path.GetFullPath(args[1]);
        work = Path.GetFullPath(args[2]);
        ftpBase = args[3].TrimEnd('/');
        ftpRoot = Path.Combine(work, "ftp");
        Directory.CreateDirectory(Path.Combine(work, "favourites"));
        Directory.CreateDirectory(Path.Combine(ftpRoot, "advert"));
        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + args[0] + "/");
        listener.Start();
        Console.WriteLine("listening on 127.0.0.1:" + args[0]);
        while (true)
        {
            var context = listener.GetContext();
            ThreadPool.QueueUserWorkItem(_ => Serve(context));
        }
    }

    static void Serve(HttpListenerContext context)
    {
        string reply, type = "text/plain";
        int status = 200;
        try
        {
            var p = Params(context.Request);
            var path = context.Request.Url.AbsolutePath;
            lock (sync)
            {
                File.AppendAllText(Path.Combine(work, "server.log"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ") + path + " "
                    + string.Join("&", p.Select(x => x.Key + "=" + x.Value)) + Environment.NewLine);
                if (path.StartsWith("/dpmanage/"))
                    reply = DpManage(path.Substring("/dpmanage".Length), p, ref type);
                else if (path.StartsWith("/quote/") || path.StartsWith("/china/"))
                    reply = Page(path, p, ref type);
                else
                    reply = null;
            }
            if (reply == null)
            {
                status = 404;
                reply = "404 not found";
            }
        }
        catch (Exception e)
        {
            status = 500;
            reply = e.ToString();
        }
        var bytes = Encoding.UTF8.GetBytes(reply);
        context.Response.StatusCode = status;
        context.Response.ContentType = type + "; charset=utf-8";
        context.Response.ContentLength64 = bytes.Length;
        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        context.Response.Close();
    }

    /// <summary>Query and form parameters, decoded once.</summary>
    static Dictionary<string, string> Params(HttpListenerRequest request)
    {
        var text = request.Url.Query.TrimStart('?');
        if (request.HasEntityBody)
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                text += "&" + reader.ReadToEnd();
        var ret = new Dictionary<string, string>();
        foreach (var pair in text.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
        {
            var kv = pair.Split(new[] { '=' }, 2);
            ret[Decode(kv[0])] = kv.Length > 1 ? Decode(kv[1]) : "";
        }
        return ret;
    }

    static string Decode(string s)
    {
        return Uri.UnescapeDataString(s.Replace('+', ' '));
    }

    static string Get(Dictionary<string, string> p, string key)
    {
        string value;
        return p.TryGetValue(key, out value) ? value : "";
    }

    static string DpManage(string path, Dictionary<string, string> p, ref string type)
    {
        switch (path)
        {
            case "/login/checkLogin.do":
                type = "text/xml";
                return Login(Get(p, "userName"), Get(p, "password"));
            case "/login/exit.do":
            case "/heartbeat/notify.do":
                return "1";
            case "/record/treeNewVersion.do":
                return Get(p, "treeType") == "2" ? Publish("typetree", TreeFile(t => periods[(int)t.Attribute("timeType")], t => Ancestors(t)[0]))
                    : Publish("industrytree", TreeFile(t => Ancestors(t)[0], t => Ancestors(t)[1], t => Ancestors(t)[2]));
            case "/record/headerNewVersion.do":
                return Publish("headers", string.Concat(Tables().Select(t => "[" + t.Attribute("id").Value + "]," + Lines(t)[0].Substring("[时间],".Length) + "\n")));
            case "/record/metaVersion.do":
                var table = Table(Get(p, "table_meta_id"));
                return table == null ? "" : Publish("table" + table.Attribute("id").Value, File.ReadAllText(DataFile(table)));
            case "/tablemeta/getTableInfo.do":
                type = "text/xml";
                return TableInfo(Table(Get(p, "table_meta_id")));
            case "/record/getColumnListByMetaId.do":
                return Lines(Table(Get(p, "metaId")))[0];
            case "/Focus/tableTree.do":
                type = "text/xml";
                return Favourites(Get(p, "username"));
            case "/Focus/findFocusUpdateNum.do":
                return JsonConvert.SerializeObject(ReadFavourites(Get(p, "username")).Select(x => new
                {
                    updatenum = Math.Max(0, RowCount(Table(x.Key, "cyl")) - x.Value),
                    cyl_news_id = long.Parse(x.Key),
                    table_meta_id = long.Parse(Table(x.Key, "cyl").Attribute("id").Value)
                }));
            case "/Focus/onFocusTable.do":
                type = "text/xml";
                return ChangeFavourites(Get(p, "user_username"), Get(p, "ids"), true);
            case "/Focus/remoteOnFouceDataTable.do":
                type = "text/xml";
                return ChangeFavourites(Get(p, "username"), Get(p, "id"), false);
            case "/click/talbesearch.do":
                // Opening a favourite clears its update count.
                var favourites = ReadFavourites(Get(p, "username"));
                if (favourites.ContainsKey(Get(p, "treeId")))
                {
                    favourites[Get(p, "treeId")] = RowCount(Table(Get(p, "treeId"), "cyl"));
                    WriteFavourites(Get(p, "username"), favourites);
                }
                return "1";
            case "/click/downrecord.do":
                var records = Path.Combine(work, "exports.txt");
                File.AppendAllText(records, Get(p, "username") + "\t" + Get(p, "table") + "\t" + Get(p, "token") + Environment.NewLine);
                return File.ReadAllLines(records).Count(x => x.StartsWith(Get(p, "username") + "\t")).ToString();
            case "/record/getResourceVersion.do":
                return Advert(Get(p, "name"), Get(p, "version"));
            case "/retrieval/solr.do":
                type = "text/xml";
                return Search(Decode(Get(p, "indName")), Get(p, "updateFreq"), Decode(Get(p, "keyword")), int.Parse(Get(p, "PageNo")), int.Parse(Get(p, "pageSize")));
            case "/cfgErrorDataController/updateErrotData.do":
                type = "text/xml";
                // A correction of a known table is kept in corrections.txt.
                var known = Table(Get(p, "metaId"), "id") != null;
                if (known)
                    File.AppendAllText(Path.Combine(work, "corrections.txt"), string.Join("\t", new[] { "metaId", "columnName", "timeInt", "oldData", "newData", "clname" }.Select(x => Decode(Get(p, x)))) + Environment.NewLine);
                return new XElement("result", new XElement("state", known ? "true" : "false"), new XElement("message", known ? "已记录" : "没有这张表")).ToString();
            case "/cylTree/opCylTree.do":
                return JsonConvert.SerializeObject(TreeOperations().Where(x => x.id > int.Parse(Get(p, "opid"))));
        }
        return null;
    }

    static string Login(string account, string password)
    {
        var user = XDocument.Load(Path.Combine(data, "users.xml")).Root.Elements("user").FirstOrDefault(x => x.Attribute("account").Value == account);
        if (user == null || user.Attribute("password").Value != password)
            return new XElement("result", new XElement("errorCode", user == null ? 1 : 2), new XElement("description", user == null ? "用户名不存在" : "密码错误")).ToString();
        var industries = Catalog().Elements("industry").Select(x => x.Attribute("name").Value).ToList();
        var privileges = user.Elements("privilege").ToDictionary(x => x.Attribute("industry").Value, x => (bool)x.Attribute("allowed"));
        var ret = new XElement("result", new XElement("errorCode", 0), new XElement("description", "登录成功"),
            new XElement("serverTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")),
            new XElement("excessDays", (DateTime.Parse(user.Attribute("validDate").Value) - DateTime.Today).Days),
            new XElement("privilegeJson", JsonConvert.SerializeObject(privileges)),
            new XElement("privilege", string.Concat(industries.Select(x => privileges.ContainsKey(x) && privileges[x] ? "1" : "0"))),
            new XElement("TreeVisiblePermission", string.Concat(industries.Select(x => privileges.ContainsKey(x) ? "1" : "0"))));
        foreach (var attribute in user.Attributes().Where(x => x.Name != "password"))
            ret.Add(new XElement(attribute.Name, attribute.Value));
        return ret.ToString();
    }

    static XElement Catalog()
    {
        return XDocument.Load(Path.Combine(data, "catalog.xml")).Root;
    }

    static IEnumerable<XElement> Tables()
    {
        return Catalog().Descendants("table");
    }

    static XElement Table(string id, string attribute = "id")
    {
        return Tables().FirstOrDefault(x => x.Attribute(attribute).Value == id);
    }

    /// <summary>Names of a table's industry, sub-industry and variety.</summary>
    static string[] Ancestors(XElement table)
    {
        return table.Ancestors().Reverse().Skip(1).Select(x => x.Attribute("name").Value).ToArray();
    }

    static string DataFile(XElement table)
    {
        return Path.Combine(data, "tables", table.Attribute("id").Value + ".txt");
    }

    static string[] Lines(XElement table)
    {
        return File.ReadAllLines(DataFile(table)).Where(x => x.Trim().Length > 0).ToArray();
    }

    static int RowCount(XElement table)
    {
        return Lines(table).Length - 1;
    }

    /// <summary>
    /// A tree file: a line per table, path parts joined by "->", the leaf with its tags. A part
    /// equal to the one above it is left blank, which is how the readers share a parent.
    /// </summary>
    static string TreeFile(params Func<XElement, string>[] parts)
    {
        var text = new StringBuilder();
        string[] last = new string[0];
        foreach (var table in Tables().OrderBy(x => Array.IndexOf(periods, parts[0](x))))
        {
            var path = parts.Select(f => f(table)).ToArray();
            for (int i = 0; i < path.Length; i++)
                text.Append(i < last.Length && last.Take(i + 1).SequenceEqual(path.Take(i + 1)) ? "" : path[i]).Append("->");
            text.AppendFormat("{0}[ID={1}][CYL_ID={2}][QA={3}]\n", table.Attribute("name").Value, table.Attribute("id").Value,
                table.Attribute("cyl").Value, table.Attribute("quality").Value);
            last = path;
        }
        return text.ToString();
    }

    /// <summary>
    /// Zips the text into the FTP folder under a name holding its version (a hash of the text) and
    /// answers "[version],[ftp address]".
    /// </summary>
    static string Publish(string name, string text)
    {
        string version;
        using (var md5 = MD5.Create())
            version = BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(text))).Replace("-", "").Substring(0, 12).ToLower();
        var file = name + "_" + version;
        var zip = Path.Combine(ftpRoot, file + ".zip");
        if (!File.Exists(zip))
            using (var archive = ZipFile.Open(zip, ZipArchiveMode.Create))
            using (var writer = new StreamWriter(archive.CreateEntry(file + ".txt").Open(), new UTF8Encoding(false)))
                writer.Write(text);
        return "[" + version + "],[" + ftpBase + "/" + file + ".zip]";
    }

    static string TableInfo(XElement table)
    {
        Func<string, string> a = x => table.Attribute(x).Value;
        return new XElement("result", new XElement("unit", a("unit")), new XElement("datasource", a("source")), new XElement("headerid", a("id")),
            new XElement("cnName", a("name")), new XElement("dataUpdateTime", a("updated")), new XElement("updateFreq", a("updateFreq")),
            new XElement("timeType", a("timeType")), new XElement("quality", a("quality")), new XElement("dataExplain", a("explain"))).ToString();
    }

    /// <summary>A user's favourites: cyl id and the table's row count when last seen.</summary>
    static Dictionary<string, int> ReadFavourites(string user)
    {
        var file = Path.Combine(work, "favourites", user + ".txt");
        return !File.Exists(file) ? new Dictionary<string, int>()
            : File.ReadAllLines(file).Select(x => x.Split('\t')).Where(x => Table(x[0], "cyl") != null).ToDictionary(x => x[0], x => int.Parse(x[1]));
    }

    static void WriteFavourites(string user, Dictionary<string, int> favourites)
    {
        File.WriteAllLines(Path.Combine(work, "favourites", user + ".txt"), favourites.Select(x => x.Key + "\t" + x.Value));
    }

    static string ChangeFavourites(string user, string ids, bool add)
    {
        var favourites = ReadFavourites(user);
        var known = ids.Split(',').Where(x => Table(x, "cyl") != null).ToList();
        foreach (var id in known)
        {
            if (!add) favourites.Remove(id);
            else if (!favourites.ContainsKey(id)) favourites[id] = RowCount(Table(id, "cyl"));
        }
        WriteFavourites(user, favourites);
        return new XElement("result", new XElement("state", known.Count > 0 ? "true" : "false"),
            new XElement("message", known.Count > 0 ? "操作成功" : "没有这张表")).ToString();
    }

    /// <summary>The favourites as a tree: Root, then a Level per industry, sub-industry and variety.</summary>
    static string Favourites(string user)
    {
        var favourites = ReadFavourites(user);
        var root = new XElement("Root");
        foreach (var table in Tables().Where(x => favourites.ContainsKey(x.Attribute("cyl").Value)))
        {
            var parent = root;
            foreach (var name in Ancestors(table))
            {
                var level = parent.Elements("Level").FirstOrDefault(x => x.Attribute("item").Value == name);
                if (level == null) parent.Add(level = new XElement("Level", new XAttribute("item", name)));
                parent = level;
            }
            parent.Add(new XElement("Item", new XAttribute("id", table.Attribute("id").Value), new XAttribute("cyl_id", table.Attribute("cyl").Value),
                new XAttribute("qa_id", table.Attribute("quality").Value), table.Attribute("name").Value));
        }
        return root.ToString();
    }

    /// <summary>The advert image named name_version.ext in advert/: isSame 1 when the client has that version.</summary>
    static string Advert(string name, string version)
    {
        var image = Directory.GetFiles(Path.Combine(data, "advert"), name + "_*").FirstOrDefault();
        if (image == null)
            return JsonConvert.SerializeObject(new { isSame = 9, version = -1 });
        var current = Path.GetFileNameWithoutExtension(image).Substring(name.Length + 1);
        if (current == version)
            return JsonConvert.SerializeObject(new { isSame = 1, version = int.Parse(current) });
        var published = Path.Combine(ftpRoot, "advert", Path.GetFileName(image));
        if (!File.Exists(published)) File.Copy(image, published);
        return JsonConvert.SerializeObject(new { isSame = 0, version = int.Parse(current), resourceInfo = new { path = ftpBase + "/advert/" + Path.GetFileName(image) } });
    }

    /// <summary>Tables whose name holds the keyword, in the industry and update frequency given (blank or 0 for all).</summary>
    static string Search(string industry, string updateFreq, string keyword, int page, int pageSize)
    {
        var found = Tables().Where(x => x.Attribute("name").Value.Contains(keyword) && (industry == "" || Ancestors(x)[0] == industry)
            && (updateFreq == "" || updateFreq == "0" || x.Attribute("updateFreq").Value == updateFreq)).ToList();
        var root = new XElement("Root", new XAttribute("maxpageNum", (found.Count + pageSize - 1) / pageSize));
        foreach (var table in found.Skip((page - 1) * pageSize).Take(pageSize))
        {
            var names = Ancestors(table);
            root.Add(new XElement("result", new XAttribute("indName", names[0]), new XAttribute("dName", names[1]), new XAttribute("vName", names[2]),
                new XAttribute("cnName", table.Attribute("name").Value), new XAttribute("unit", table.Attribute("unit").Value),
                new XAttribute("meta_id", table.Attribute("id").Value), new XAttribute("cyl_id", table.Attribute("cyl").Value)));
        }
        return root.ToString();
    }

    class Operation
    {
        public string oper_type;
        public int id;
        public string table_name;
        public Content content;
    }

    class Content
    {
        public long rowId;
        public string tableName;
        public List<Field> values;
    }

    class Field
    {
        public string fieldName;
        public object value;
    }

    /// <summary>
    /// The rows of the industry-tree tables (protocol.md E) that catalog.xml gives, by table name
    /// and row id.
    /// </summary>
    static Dictionary<string, Dictionary<long, Dictionary<string, object>>> TreeRows()
    {
        var rows = new[] { "cft_table_industry", "cft_table_industry_detail_new", "cx_variety_new", "cfg_table_meta_new", "cft_table_menu_cyl_new" }
            .ToDictionary(x => x, x => new Dictionary<long, Dictionary<string, object>>());
        Func<XElement, string, long> n = (x, a) => long.Parse(x.Attribute(a).Value);
        Func<XElement, long> sort = x => x.ElementsBeforeSelf().Count() + 1;
        foreach (var table in Tables())
        {
            XElement variety = table.Parent, sub = variety.Parent, industry = sub.Parent;
            rows["cft_table_industry"][n(industry, "id")] = new Dictionary<string, object> { { "id", n(industry, "id") }, { "name", industry.Attribute("name").Value } };
            rows["cft_table_industry_detail_new"][n(sub, "id")] = new Dictionary<string, object> { { "id", n(sub, "id") }, { "name", sub.Attribute("name").Value } };
            rows["cx_variety_new"][n(variety, "id")] = new Dictionary<string, object> { { "id", n(variety, "id") }, { "name", variety.Attribute("name").Value } };
            rows["cfg_table_meta_new"][n(table, "id")] = new Dictionary<string, object> { { "id", n(table, "id") }, { "cnName", table.Attribute("name").Value }, { "quality", n(table, "quality") } };
            rows["cft_table_menu_cyl_new"][n(table, "cyl")] = new Dictionary<string, object> { { "id", n(table, "cyl") }, { "industryId", n(industry, "id") },
                { "industryDetailId", n(sub, "id") }, { "industryDetailSort", sort(sub) }, { "varId", n(variety, "id") }, { "varSort", sort(variety) },
                { "tableMetaId", n(table, "id") }, { "tableSort", sort(table) } };
        }
        return rows;
    }

    /// <summary>
    /// The journal of tree operations in the work folder, first brought up to date with catalog.xml:
    /// new rows are added, changed fields updated, missing rows deleted.
    /// </summary>
    static List<Operation> TreeOperations()
    {
        var file = Path.Combine(work, "industry_operations.json");
        var journal = File.Exists(file) ? JsonConvert.DeserializeObject<List<Operation>>(File.ReadAllText(file)) : new List<Operation>();
        var state = new Dictionary<string, Dictionary<long, Dictionary<string, string>>>();
        foreach (var op in journal)
        {
            if (!state.ContainsKey(op.table_name)) state[op.table_name] = new Dictionary<long, Dictionary<string, string>>();
            if (op.oper_type == "delete") state[op.table_name].Remove(op.content.rowId);
            else
            {
                if (op.oper_type == "add") state[op.table_name][op.content.rowId] = new Dictionary<string, string>();
                foreach (var field in op.content.values) state[op.table_name][op.content.rowId][field.fieldName] = Convert.ToString(field.value);
            }
        }
        Action<string, string, long, IEnumerable<KeyValuePair<string, object>>> append = (type, table, rowId, fields) => journal.Add(new Operation
        {
            oper_type = type, id = journal.Count + 1, table_name = table,
            content = new Content { rowId = rowId, tableName = table, values = fields.Select(x => new Field { fieldName = x.Key, value = x.Value }).ToList() }
        });
        foreach (var table in TreeRows())
        {
            Dictionary<long, Dictionary<string, string>> known;
            if (!state.TryGetValue(table.Key, out known)) known = new Dictionary<long, Dictionary<string, string>>();
            foreach (var row in table.Value)
            {
                if (!known.ContainsKey(row.Key)) append("add", table.Key, row.Key, row.Value);
                else
                {
                    var changed = row.Value.Where(x => known[row.Key][x.Key] != Convert.ToString(x.Value)).ToList();
                    if (changed.Count > 0) append("update", table.Key, row.Key, changed);
                }
            }
            foreach (var gone in known.Keys.Where(x => !table.Value.ContainsKey(x)).ToList())
                append("delete", table.Key, gone, new KeyValuePair<string, object>[0]);
        }
        File.WriteAllText(file, JsonConvert.SerializeObject(journal));
        return journal;
    }

    /// <summary>A plain page for the Quote and China web pages: it names the page and the account.</summary>
    static string Page(string path, Dictionary<string, string> p, ref string type)
    {
        type = "text/html";
        var account = WebUtility.HtmlEncode(Get(p, "account") + Get(p, "username"));
        return "<html><head><meta charset=\"utf-8\"><title>" + WebUtility.HtmlEncode(path) + "</title></head><body><h1>"
            + WebUtility.HtmlEncode(path) + "</h1><p>账号：" + account + "</p></body></html>";
    }
}
