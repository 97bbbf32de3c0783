/*
 * Keeps the export list in cache/export_list.xml. Get reads and deserializes the whole file. Save
 * updates one entry by Id, or adds it if new, and then rewrites the file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Norronor.Core.Entity.Persistence;
using Norronor.Core.Utils;

namespace Norronor.Core.Repository.FileRepository
{
    class ExportInfoRepository
    {
        const string path = "cache/export_list.xml";
        public static List<ExportInfo> Get()
        {
           string content = File.ReadAllText(path);
           return XmlUtils.xmlDeserialize<ExportInfoList>(content);
        }
        public static void Save(ExportInfo info)
        {
            // The cast needs Get to return an ExportInfoList. SingleOrDefault throws if two stored
            // entries already share the Id.
            ExportInfoList exportInfos = (ExportInfoList)Get();
            ExportInfo existInfo = exportInfos.SingleOrDefault(x => x.Id == info.Id);
            if (existInfo != null)
            {
                int index = exportInfos.IndexOf(existInfo);
                exportInfos[index] = info;
            }
            else
            {
                exportInfos.Add(info);
            }
            XmlUtils.xmlSerialize<ExportInfoList>(exportInfos, path);
        }
    }
}
