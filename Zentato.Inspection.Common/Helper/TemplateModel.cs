/*
 * Shapes template message data. Content wraps a value so that new Content<string>("x") serializes
 * as {"value":"x"}, and TemplateModel carries five such fields, keyword1 to keyword5, each with
 * its own type, whose property names are emitted as written.
 */
namespace Zentato.Inspection.Common.Helper
{
    /// <summary>
    /// 微信模板消息的一个字段：{ "value": ... }
    /// </summary>
    public class Content<T>
    {
        public Content(T value)
        {
            this.value = value;
        }

        public T value { get; set; }
    }

    /// <summary>
    /// 五个字段的微信模板消息数据：keyword1 ... keyword5
    /// </summary>
    public class TemplateModel<T1, T2, T3, T4, T5>
    {
        public TemplateModel(T1 keyword1, T2 keyword2, T3 keyword3, T4 keyword4, T5 keyword5)
        {
            this.keyword1 = keyword1;
            this.keyword2 = keyword2;
            this.keyword3 = keyword3;
            this.keyword4 = keyword4;
            this.keyword5 = keyword5;
        }

        public T1 keyword1 { get; set; }
        public T2 keyword2 { get; set; }
        public T3 keyword3 { get; set; }
        public T4 keyword4 { get; set; }
        public T5 keyword5 { get; set; }
    }
}
