/*
 * Fills the tag fields from Dfs when the form is shown, greys out the fields the L-SMASH muxer
 * cannot carry, and turns the fields into two option strings when OK is clicked. The caller has to
 * set Dfs and TagsForLsmash before showing the form, because OnShown reads them only at that
 * moment. After OK, it reads TagsCmndlnMp4box or TagsCmndlnLsmash. A string is empty if no field
 * was filled.
 */
using System;
using System.Windows.Forms;

namespace MP4.tool
{
    /// <summary>
    /// Edits the tags of the new file. It is filled from Dfs, the source file's settings, when one
    /// is set; OK builds the tag options for MP4Box and for the L-SMASH muxer from the filled fields.
    /// </summary>
    public partial class TagForm : Form
    {
        public DestFileSettings Dfs { get; set; }
        public bool TagsForLsmash { get; set; }
        public string TagsCmndlnMp4box { get; private set; }
        public string TagsCmndlnLsmash { get; private set; }

        public TagForm()
        {
            InitializeComponent();
        }

        protected override void OnShown(EventArgs e)
        {
            if (Dfs != null)
            {
                textBoxTitle.Text = Dfs.TTitle;
                textBoxArtist.Text = Dfs.TArtist;
                textBoxAlbum.Text = Dfs.TAlbum;
                textBoxAlbumArtist.Text = Dfs.TAlbumArtist;
                textBoxTrack.Text = Dfs.TTrackPosition;
                textBoxTrackTotal.Text = Dfs.TTrackTotal;
                textBoxDisk.Text = Dfs.TDiskPosition;
                textBoxDiskTotal.Text = Dfs.TDiskTotal;
                textBoxGrouping.Text = Dfs.TGroup;
                // Maps the stored compilation flag onto the combo box: empty becomes "", "0" or
                // "no" in any case becomes "no", and any other value, such as "1", becomes "yes".
                comboBoxCompilation.SelectedItem = String.IsNullOrEmpty(Dfs.TCompilation) ? "" : (Dfs.TCompilation == "0" || Dfs.TCompilation.ToLower() == "no" ? "no" : "yes");
                textBoxWriter.Text = Dfs.TWriter;
                textBoxComposer.Text = Dfs.TComposer;
                textBoxGenre.Text = Dfs.TGenre;
                textBoxDate.Text = Dfs.TDate;
                textBoxTool.Text = Dfs.TTool;
                textBoxTempo.Text = Dfs.TTempo;
                textBoxComment.Text = Dfs.TComment;
            }
            // The L-SMASH muxer has no options for these tags.
            foreach (Control c in new Control[] { textBoxTrack, textBoxTrackTotal, textBoxDisk, textBoxDiskTotal, comboBoxCompilation, textBoxWriter })
                c.Enabled = !TagsForLsmash;
            base.OnShown(e);
        }

        private void ButtonOkClick(object sender, EventArgs e)
        {
            // Both strings are always built, whatever TagsForLsmash says, and fields disabled for
            // L-SMASH still count here. The pieces are joined with no separator, so title "Foo"
            // with track 3 of 12 gives ":name=Foo:tracknum=3/12".
            TagsCmndlnMp4box = Mp4box("name", textBoxTitle) + Mp4box("artist", textBoxArtist) + Mp4box("album", textBoxAlbum)
                + Mp4box("album_artist", textBoxAlbumArtist) + Mp4box("tracknum", textBoxTrack, textBoxTrackTotal)
                + Mp4box("disk", textBoxDisk, textBoxDiskTotal) + Mp4box("group", textBoxGrouping)
                + Mp4box("compilation", comboBoxCompilation) + Mp4box("writer", textBoxWriter) + Mp4box("composer", textBoxComposer)
                + Mp4box("genre", textBoxGenre) + Mp4box("created", textBoxDate) + Mp4box("tool", textBoxTool)
                + Mp4box("tempo", textBoxTempo) + Mp4box("comment", textBoxComment);
            // Leaves out track, disk, compilation and writer. Each piece starts with a space and
            // quotes its value, so title "Foo" gives ' --title "Foo"'.
            TagsCmndlnLsmash = Lsmash("--title", textBoxTitle) + Lsmash("--artist", textBoxArtist) + Lsmash("--album-name", textBoxAlbum)
                + Lsmash("--album-artist", textBoxAlbumArtist) + Lsmash("--grouping", textBoxGrouping)
                + Lsmash("--composer", textBoxComposer) + Lsmash("--genre", textBoxGenre) + Lsmash("--release-date", textBoxDate)
                + Lsmash("--encoder", textBoxTool) + Lsmash("--tempo", textBoxTempo) + Lsmash("--comment", textBoxComment);
        }

        // ":name=value", with "n/N" where a total is given; nothing for an empty field.
        private static string Mp4box(string name, Control value, Control total = null)
        {
            // Double quotes become apostrophes, so a value cannot carry a double quote into the
            // command line.
            string text = value.Text.Trim().Replace('"', '\'');
            if (text.Length == 0)
                return String.Empty;
            // A total is only added after a non-empty value, so track "" with total "12" yields
            // nothing at all.
            if (total != null && total.Text.Trim().Length > 0)
                text += "/" + total.Text.Trim();
            return String.Format(":{0}={1}", name, text);
        }

        private static string Lsmash(string option, Control value)
        {
            string text = value.Text.Trim().Replace('"', '\'');
            return text.Length == 0 ? String.Empty : String.Format(" {0} \"{1}\"", option, text);
        }
    }
}
