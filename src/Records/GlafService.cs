/*
 * Downloads a page and finds the first script whose text holds the pageParameters marker followed
 * by an object. That object is deserialized into a GlafModel, and the raw JSON text is kept
 * alongside it. The method returns null when the page has no script elements or no script yields a
 * usable object.
 */
using Volo.Abp.DependencyInjection;
using Volo.Abp.Json;
using Volo.Abp.Text.Formatting;
using System;
using System.Net.Http;
using HtmlAgilityPack;
using System.Threading.Tasks;

namespace Zalvotia.Ics.EquipmentEE.Records
{
    public class GlafService : IScopedDependency
    {
        private readonly IJsonSerializer _jsonSerializer;
        public GlafService(IJsonSerializer jsonSerializer)
        {
            _jsonSerializer = jsonSerializer;
        }


        /// <summary>
        /// 读取html，获取json中的model
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public async Task<GlafModel?> GetAsync(string url)
        {
            using HttpClient httpClient = new HttpClient();
            // The body is read as text and parsed as HTML whatever the response status code is.
            using var res = await httpClient.GetAsync(url);
            var html = await res.Content.ReadAsStringAsync();

            HtmlDocument htmlDoc = new HtmlDocument();
            htmlDoc.LoadHtml(html);

            var script_nodes = htmlDoc.DocumentNode.SelectNodes("//script");

            // HtmlAgilityPack's SelectNodes returns null rather than an empty collection when
            // nothing matches, so this check keeps the loop from failing.
            if (script_nodes == null)
            {
                return null;
            }

            foreach (var item in script_nodes)
            {
                var content = item.InnerText;

                if (content.IndexOf("pageParameters") >= 0)
                {
                    // Only the first occurrence of the marker in a script is used. The JSON starts
                    // at the first opening brace after the marker, and a script with no brace
                    // there is skipped.
                    var jsonModel = content.Substring(content.IndexOf("pageParameters") + "pageParameters".Length);
                    var braceIndex = jsonModel.IndexOf("{");
                    if (braceIndex < 0)
                    {
                        continue;
                    }
                    jsonModel = jsonModel.Substring(braceIndex);

                    // The object ends where this exact declaration text begins; a script without it is skipped.
                    var endIndex = jsonModel.IndexOf(",pageLevel, pageed,isWeighting,mtValidate;");
                    if (endIndex < 0)
                    {
                        continue;
                    }
                    jsonModel = jsonModel.Substring(0, endIndex);

                    var model = _jsonSerializer.Deserialize<GlafModel>(jsonModel);
                    // The extracted JSON text is stored on the model, so callers get the raw
                    // object as well as the parsed fields.
                    model.json = jsonModel;
                    return model;
                }
            }

            return null;
        }


        /// <summary>
        /// Holds the fields read from the page object, plus the raw JSON text that is set after
        /// deserialization.
        /// </summary>
        public class GlafModel
        {
            public string? id { get; set; }
            public string? devicename { get; set; }
            public string? device_type { get; set; }
            public string? operation_staff { get; set; }

            public string? json { get; set; }
        }
    }
}
