using System.Xml.Serialization;

namespace GARRODEX.YuYin
{
    /// <summary>
    /// The speech service's scoring answer:
    /// &lt;xml_result&gt;&lt;read_chapter&gt;&lt;rec_paper&gt;&lt;read_chapter total_score=".." is_rejected=".."/&gt;...
    /// </summary>
    [XmlRoot("xml_result")]
    public class Xml_result
    {
        /// <summary>The outer read_chapter element.</summary>
        public Read_chapter read_chapter;
    }

    /// <summary>
    /// The outer read_chapter element, holding the paper.
    /// </summary>
    public class Read_chapter
    {
        /// <summary>The scored paper.</summary>
        public Rec_paper rec_paper;
    }

    /// <summary>
    /// The rec_paper element, holding the chapter's scores.
    /// </summary>
    public class Rec_paper
    {
        /// <summary>The inner read_chapter element.</summary>
        public Rec_chapter read_chapter;
    }

    /// <summary>
    /// The inner read_chapter element's scores.
    /// </summary>
    public class Rec_chapter
    {
        /// <summary>Score from 0 to 5.</summary>
        [XmlAttribute]
        public double total_score;

        /// <summary>True when the recording was rejected (nothing read).</summary>
        [XmlAttribute]
        public bool is_rejected;
    }
}
