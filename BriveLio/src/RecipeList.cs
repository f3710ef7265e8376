/*
 * Shows every stored recipe in a sortable list, lets the user edit the selected one in a row of
 * text boxes, and keeps the sensors' recipe sets in step with those edits. Recipes live in
 * StoredRecipes under integer handles starting at 1. SensorRecipeNames records which handles each
 * loaded sensor holds, and SensorAddressMap records the peer addresses sent along with them.
 * Sensor reports arrive through AssertRecipesAndAddresses, while edits, deletions, tuning results
 * and sensor changes all end in WriteStateToSensor, which pushes a sensor's whole recipe list to
 * Modules.Server. Selecting a row runs UpdateSelection, which builds recipe_editor_contents_ from
 * the stored recipe; the editor and update methods then keep text boxes, working copy and buttons
 * in agreement.
 */
using System;
using System.Collections;                   // Object comparer (for sorting)
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Zaltario.BriveLioInterop;

namespace BriveLio
{
    /// <summary>
    /// Summary description for RecipeList.
    /// </summary>
    public class RecipeList : UserControl
    {
        /// <summary>
        /// Italic variant of the control font, used by SensorSubItem to mark sensor cells that are
        /// not running or do not hold the row's recipe.
        /// </summary>
        private Font ItalicFont;
        private Font BoldFont;

        /// <summary>
        /// Maps each loaded sensor to the handles of the recipes it holds. Having a key here is
        /// what makes SensorIsLoaded true. WriteStateToSensor removes the key when a write fails,
        /// and AssertSensorRecipes puts it back when the sensor reports again.
        /// </summary>
        private SortedDictionary<uint, List<int>> SensorRecipeNames =
            new SortedDictionary<uint, List<int>>();

        /// <summary>
        /// Maps each sensor to the peer-sensor-to-address table that was last reported by it or
        /// last sent to it.
        /// </summary>
        private SortedDictionary<uint, SortedDictionary<uint, uint>> SensorAddressMap =
            new SortedDictionary<uint, SortedDictionary<uint, uint>>();

        /// <summary>
        /// Recipe storage keyed by handle. Every handle listed in SensorRecipeNames is expected to
        /// have an entry here, because lookups index it directly and a missing key throws.
        /// </summary>
        private SortedDictionary<int, Recipe> StoredRecipes =
            new SortedDictionary<int, Recipe>();

        /// <summary>
        /// Next handle LoadRecipe gives out. It starts at 1 and only grows, so handle 0 is never
        /// used and means "no recipe" throughout the control.
        /// </summary>
        private int next_available_recipe_index = 1;

        private ThemedListView recipes;
        /// <summary>
        /// Handle of the selected recipe, or 0 when nothing is selected.
        /// </summary>
        private int current_recipe_ = 0;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader5;

        private ListViewColumnSorter sorter = new ListViewColumnSorter();
        private Button new_recipe_button;
        private Button edit_recipe_button;
        /// <summary>
        /// Working copy that the text boxes edit. It is compared with
        /// StoredRecipes[current_recipe_] to decide whether Update Recipe is enabled, and is null
        /// after a deletion or when nothing is selected.
        /// </summary>
        private Recipe recipe_editor_contents_ = new Recipe();

        // Styles
        private TextBox PortNumberTextBox;
        private TextBox IPAddrTextBox;
        private TextBox TagIdTextBox;
        private TextBox DeviceIdTextBox;
        private TextBox DataTextBox;
        private ComboBox ProtocolCombo;
        private Label ip_label;
        private Label device_label;
        private Label data_label;
        private Label tag_id_label;
        private Label protocol_id_label;
        private List<string> protocol_names =
            new List<string>();

        /// <summary>
        /// Validity flags for the editor fields. They are set by the Utils validity helpers in the
        /// TextChanged handlers and combined by EditorIsValid.
        /// </summary>
        private bool has_valid_address_ = false;
        private bool has_valid_port_ = false;
        private bool has_valid_device_ = false;
        private bool has_valid_data_ = false;
        private bool has_valid_tag_ = false;
        private bool has_valid_protocol_ = true;

        /// <summary>
        /// Set while UpdateEditorFromContents fills the text boxes, so the TextChanged handlers it
        /// triggers do not write half-filled values back into the working copy.
        /// </summary>
        private bool updating_editor_from_contents_ = false;
        private Button update_recipe_button;
        private Button delete_recipe_button;
        private ColumnHeader columnHeader6;
        private ErrorMessage error_report;
        public RecipeViewer RecipeViewer;
        private Label port_label;
        /// <summary>
        /// Set by UpdateSelection when the selected recipe names a sensor that is not current; this
        /// disables editing and tuning.
        /// </summary>
        private bool incomplete_recipe_selected_;
        /// <summary>
        /// Set by UpdateSelection when some sensor named in the selected recipe does not hold its
        /// handle.
        /// </summary>
        private bool inconsistent_recipe_selected_;
        /// <summary>
        /// True when every sensor missing the inconsistent recipe still has room for it, that is,
        /// fewer than MaxSensorRecipes recipes, so Update Recipe can repair it.
        /// </summary>
        private bool incon_fixable_;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public RecipeList()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Installs the column sorter, which recipes_ColumnClick later reconfigures before
            // calling Sort.
            recipes.ListViewItemSorter = sorter;

            // Create fonts
            ItalicFont = new Font(Font, FontStyle.Italic);
            // Bold variant of the control font.
            BoldFont = new Font(Font, FontStyle.Bold);

            // Setup combo box for protocol
            protocol_names.Add("digital tether");
            protocol_names.Add("tag entry/exit");
            protocol_names.Add("relay (one tag)");
            protocol_names.Add("relay (any tag)");
            // The combo items follow the same order as protocol_names, so a combo index equals the
            // value stored in endpoint_.protocol_, and ProtocolName maps that value back to its
            // text.
            ProtocolCombo.Items.Add("Digital tether");
            ProtocolCombo.Items.Add("Tag entry/exit");
            ProtocolCombo.Items.Add("Relay (one tag)");
            ProtocolCombo.Items.Add("Relay (any tag)");

            // At this point CurrentRecipe is null, so TuningInProgress is false and the text boxes
            // are overwritten with the fields of the blank working copy, replacing the designer's
            // placeholder text.
            UpdateEditorFromContents();

            // Errors
            error_report.OK();
            // Starts with no recipe flagged, so the first UpdateControls call leaves the editor
            // boxes disabled only because no row is selected.
            incomplete_recipe_selected_ = false;
            inconsistent_recipe_selected_ = false;
            UpdateDisplay();
        }

        /// <summary>
        /// Sensor id 0 marks an empty sector in a recipe.
        /// </summary>
        private bool SensorIsNull(uint sensor)
        {
            return sensor == 0;
        }

        /// <summary>
        /// A sensor counts as loaded once its recipe list has been recorded, and stops counting
        /// after a failed write.
        /// </summary>
        public bool SensorIsLoaded(uint sensor)
        {
            return SensorRecipeNames.ContainsKey(sensor);
        }

        public bool SensorIsCurrent(uint sensor)
        {
            // Current means both loaded here and reported as running by Modules.SensorViewer; a
            // recipe touching any sensor that is not current is treated as incomplete.
            return SensorIsLoaded(sensor) && Modules.SensorViewer.SensorIsRunning(sensor);
        }

        /// <summary>
        /// Returns 0 for a sensor that is not loaded, so UpdateSelection treats such a sensor as
        /// having room.
        /// </summary>
        public ushort SensorRecipeCount(uint sensor)
        {
            if (SensorIsLoaded(sensor))
                return (ushort)SensorRecipeNames[sensor].Count;
            else
                return 0;
        }

        /// <summary>
        /// Enumerates the loaded sensors in ascending id order, since the keys come from a
        /// SortedDictionary.
        /// </summary>
        public IEnumerable<uint> LoadedSensors { get { return SensorRecipeNames.Keys; } }

        /// <summary>
        /// True only when the sensor is loaded and its list contains the handle; unknown sensors
        /// give false instead of throwing.
        /// </summary>
        private bool SensorHasRecipe(uint sensor, int recipe)
        {
            if (SensorRecipeNames.ContainsKey(sensor))
                return SensorRecipeNames[sensor].Contains(recipe);
            else
                return false;
        }

        /// <summary>
        /// Matches the three sector fields a recipe carries, sector0_ through sector2_.
        /// </summary>
        public ushort MaxRecipeSensors { get { return 3; } }

        /// <summary>
        /// Cap on recipes per sensor. It decides whether Create Recipe is enabled and whether an
        /// inconsistency can be repaired.
        /// </summary>
        public ushort MaxSensorRecipes { get { return 8; } }

        /// <summary>
        /// True when at least one loaded sensor has fewer than MaxSensorRecipes recipes. With no
        /// loaded sensors it is false, so Create Recipe stays disabled.
        /// </summary>
        private bool SensorIsAvailable
        {
            get
            {
                foreach (KeyValuePair<uint, List<int>> sensor_pair in SensorRecipeNames)
                    if (sensor_pair.Value.Count < MaxSensorRecipes)
                        return true;
                
                return false;
            }
        }

        /// <summary>
        /// Maps sector index 0, 1 or 2 to that sector's sensor; any other index yields 0, the same
        /// value as an empty sector.
        /// </summary>
        private uint SensorAtIndexInRecipe(ushort index, Recipe recipe)
        {
            if (index == 0)
                return recipe.sector0_.sensor_;
            else if (index == 1)
                return recipe.sector1_.sensor_;
            else if (index == 2)
                return recipe.sector2_.sensor_;
            else
                return 0;
        }

        /// <summary>
        /// Collects the non-empty sector sensors in sector order. A sensor that appears in two
        /// sectors is listed twice.
        /// </summary>
        private List<uint> SensorsInRecipe(Recipe recipe)
        {
            List<uint> sensors = new List<uint>();
            for (ushort index = 0; index < MaxRecipeSensors; ++index)
            {
                uint sensor = SensorAtIndexInRecipe(index, recipe);
                if (!SensorIsNull(sensor))
                    sensors.Add(sensor);
            }

            return sensors;
        }

        /// <summary>
        /// Looks the handle up directly, so the handle must be stored. An empty recipe, with all
        /// sectors 0, never counts as having unloaded sensors.
        /// </summary>
        private bool RecipeHasUnloadedSensors(int recipe)
        {
            Recipe r = StoredRecipes[recipe];
            foreach (uint sensor in SensorsInRecipe(r))
                if (!SensorIsCurrent(sensor))
                    return true;

            return false;
        }

        /// <summary>
        /// Inconsistent means some sensor the recipe names does not list its handle. For example,
        /// if the recipe names sensors A and B but only A holds it, the result is true.
        /// </summary>
        private bool RecipeIsInconsistent(int recipe)
        {
            Recipe r = StoredRecipes[recipe];
            foreach (uint sensor in SensorsInRecipe(r))
                if (!SensorHasRecipe(sensor, recipe))
                    return true;

            return false;
        }

        /// <summary>
        /// Linear scan in handle order that returns the first stored recipe whose Compare result is
        /// 0; index is 0 when there is no match.
        /// </summary>
        private bool FindRecipeInStore(Recipe recipe, out int index)
        {
            foreach (KeyValuePair<int, Recipe> iter in StoredRecipes)
            {
                if (recipe.Compare(iter.Value) == 0)
                {
                    index = iter.Key;
                    return true;
                }
            }

            index = 0;
            return false;
        }

        /// <summary>
        /// Deduplicates by content: an equal stored recipe gives back its existing handle,
        /// otherwise the content is stored under a fresh handle. For example, with
        /// next_available_recipe_index at 4 and no match, the recipe is stored as 4 and the counter
        /// moves to 5.
        /// </summary>
        private int LoadRecipe(Recipe content)
        {
            int recipe = 0;
            if (!FindRecipeInStore(content, out recipe))
            {
                recipe = next_available_recipe_index++;
                StoredRecipes.Add(recipe, content);
            }

            return recipe;
        }

        // Returns an indication of whether any recipes removed from sensor
        private bool AssertSensorRecipes(uint sensor, List<Recipe> recipes)
        {
            // Turns the reported recipes into handles, reusing stored ones where the content
            // matches, then replaces the sensor's handle list. It reports true only if some handle
            // the sensor held before is not in the new list. For example, with a previous list of
            // [1,2] and a report that matches 1 plus one new recipe, the new list is [1,5], handle
            // 2 is missing, and the result is true.
            bool recipes_removed = false;

            List<int> recipe_handles = new List<int>();
            foreach (Recipe r in recipes)
                recipe_handles.Add(LoadRecipe(r));

            if (SensorIsLoaded(sensor))
            {
                foreach (int recipe in SensorRecipeNames[sensor])
                    if (!recipe_handles.Contains(recipe))
                    {
                        recipes_removed = true;
                        break;
                    }

                // Replaces the whole list, so handles the sensor no longer reports are dropped
                // here even when the result is false.
                SensorRecipeNames[sensor] = recipe_handles;
            }
            else
                SensorRecipeNames.Add(sensor, recipe_handles);

            return recipes_removed;
        }

        /// <summary>
        /// Union of all handles held by any sensor, with a dictionary used as a set; handles shared
        /// by several sensors appear once.
        /// </summary>
        private SortedDictionary<int, int> ReferencedRecipes
        {
            get
            {
                SortedDictionary<int, int> referenced = new SortedDictionary<int, int>();
                foreach (KeyValuePair<uint, List<int>> iter in SensorRecipeNames)
                {
                    foreach (int recipe in iter.Value)
                        if (!referenced.ContainsKey(recipe))
                            referenced.Add(recipe, recipe);
                }

                return referenced;
            }
        }

        /// <summary>
        /// Drops every stored recipe that no sensor holds. This includes a recipe created with
        /// Create Recipe but not yet placed on any sensor.
        /// </summary>
        private void RemoveUnreferencedRecipes()
        {
            SortedDictionary<int, int> referenced
                = ReferencedRecipes;
            
            // The keys are copied first because removing entries from a SortedDictionary while
            // enumerating it throws InvalidOperationException.
            List<int> removable = new List<int>();
            foreach (KeyValuePair<int, Recipe> iter in StoredRecipes)
                removable.Add(iter.Key);

            foreach (int storage in removable)
                if (!referenced.ContainsKey(storage))
                    StoredRecipes.Remove(storage);
        }

        /// <summary>
        /// Tuning is the state in which RecipeViewer has a recipe assigned.
        /// edit_recipe_button_Click starts and ends it by setting CurrentRecipe.
        /// </summary>
        private bool TuningInProgress { get { return RecipeViewer.CurrentRecipe != null; } }
        
        /// <summary>
        /// Order matters: the recipe's sensors are read before storage is cleared, handles are
        /// removed from those sensors before the writes, and only then is each sensor written, so
        /// the deleted recipe is not sent again.
        /// </summary>
        private void DeleteCurrentRecipe()
        {
            if (current_recipe_ == 0)
                return;

            List<uint> sensors = SensorsInRecipe(StoredRecipes[current_recipe_]);
            foreach (uint sensor in sensors)
                if (SensorRecipeNames.ContainsKey(sensor))
                    SensorRecipeNames[sensor].Remove(current_recipe_);

            if (StoredRecipes.ContainsKey(current_recipe_))
                StoredRecipes.Remove(current_recipe_);

            // Clears the selection state so the following UpdateListView selects no row and
            // UpdateSelection finds index 0.
            current_recipe_ = 0;
            recipe_editor_contents_ = null;

            foreach (uint sensor in sensors)
                WriteStateToSensor(sensor);

            UpdateListView();
            UpdateSelection();
            UpdateEditorFromContents();
            UpdateDisplay();
        }

        /// <summary>
        /// Stores a blank recipe and selects it. If an equal blank recipe is already stored,
        /// LoadRecipe returns that handle and no new row is added.
        /// </summary>
        private void CreateNewRecipe()
        {
            Recipe new_recipe = new Recipe();
            int index = LoadRecipe(new_recipe);

            current_recipe_ = index;
            recipe_editor_contents_ = new Recipe(new_recipe);
            UpdateListView();
        }

        #region RecipeViewer interface

        /// <summary>
        /// Called when a sensor stops running, so the rows repaint its cells orange and the
        /// selection is checked again, which may flag the selected recipe as incomplete.
        /// </summary>
        public void RecipeViewerSensorNotRunning()
        {
            UpdateListView();
            UpdateSelection();
            UpdateDisplay();
        }

        // Only tweaks to the current recipe please
        public void RecipeViewerSensorTweaked(Recipe new_recipe)
        {
            // Sends the tweak to the server first, then replaces the stored current recipe and
            // refreshes both the working copy and the viewer from it. Callers must only pass the
            // recipe currently being tuned, since it is stored under current_recipe_.
            Modules.Server.Tweak(new_recipe);
            StoredRecipes[current_recipe_] = new_recipe;

            recipe_editor_contents_ = new Recipe(StoredRecipes[current_recipe_]);
            RecipeViewer.CurrentRecipe = StoredRecipes[current_recipe_];
        }

        /// <summary>
        /// Pushes the full recipe set to each sensor in the stored current recipe; the end of
        /// tuning calls it to write what was tweaked.
        /// </summary>
        public void CommitCurrentRecipe()
        {
            List<uint> sensors = SensorsInRecipe(StoredRecipes[current_recipe_]);
            foreach (uint sensor in sensors)
                WriteStateToSensor(sensor);
        }

        public void RecipeViewerSensorAdded(Recipe new_recipe)
        {
            // The old sensor list must be taken from storage before SensorsChangedInCurrentRecipe
            // overwrites the stored recipe with new_recipe.
            List<uint> old_sensors = SensorsInRecipe(StoredRecipes[current_recipe_]);
            SensorsChangedInCurrentRecipe(new_recipe, old_sensors);
            RecipeViewer.CurrentRecipe = StoredRecipes[current_recipe_];
        }
        #endregion

        // Update the sensor recipes list for sensors of current recipe
        public void SensorsChangedInCurrentRecipe(Recipe new_recipe, List<uint> sensors_before)
        {
            // Compares the sensor lists before and after to move the current handle between
            // sensors, stores the new content, picks its id_, and writes the affected sensors.
            List<uint> sensors_after
                = SensorsInRecipe(new_recipe);

            // Remove recipe from any sensor in 'before' not in those in 'after'
            foreach (uint sensor in sensors_before)
                if (!sensors_after.Contains(sensor))
                    if (SensorRecipeNames.ContainsKey(sensor))
                        SensorRecipeNames[sensor].Remove(current_recipe_);

            // Add recipe to any sensor in 'after' not in 'before'
            foreach (uint sensor in sensors_after)
                if (!sensors_before.Contains(sensor))
                {
                    if (!SensorRecipeNames.ContainsKey(sensor))
                        SensorRecipeNames.Add(sensor, new List<int>());

                    if (!SensorRecipeNames[sensor].Contains(current_recipe_))
                        SensorRecipeNames[sensor].Add(current_recipe_);
                }

            // Stored content is replaced before the id search so that the id_ written below lands
            // on the stored recipe, not on new_recipe.
            StoredRecipes[current_recipe_] = new Recipe(new_recipe);

            // Find a storage index unique across remote pseudorecipes
            SortedDictionary<ushort, ushort> remote_recipes = new SortedDictionary<ushort, ushort>();
            // Gathers the id_ values of the other recipes on every sensor the recipe now uses.
            foreach (uint sensor in sensors_after)
                foreach (int recipe in SensorRecipeNames[sensor])
                    if (recipe != current_recipe_)
                    {
                        ushort id = StoredRecipes[recipe].id_;
                        if (!remote_recipes.ContainsKey(StoredRecipes[recipe].id_))
                            remote_recipes.Add(id, id);
                    }

            // Chooses the smallest id from 1 upward that none of those recipes uses. For example,
            // if they use 1, 2 and 4, the recipe gets 3. The loop always ends, since at most
            // MaxSensorRecipes ids can be taken per sensor.
            for (ushort index = 1; ; ++index)
            {
                if (!remote_recipes.ContainsKey(index))
                {
                    StoredRecipes[current_recipe_].id_ = index;
                    break;
                }
            }

            // Write updated recipe set to sensors
            foreach (uint sensor in sensors_before)
                WriteStateToSensor(sensor);

            // Sensors in the before list are written first, including ones that dropped the
            // recipe, so they lose it; newly added sensors are written here once each.
            foreach (uint sensor in sensors_after)
                if (!sensors_before.Contains(sensor))
                    WriteStateToSensor(sensor);

            // Refreshes the working copy from storage, so it carries the chosen id_ and compares
            // equal to the stored recipe.
            recipe_editor_contents_ = new Recipe(StoredRecipes[current_recipe_]);
            UpdateListView();
            return;
        }

        #region SensorViewer interface

        /// <summary>
        /// Entry point for a sensor's own report. Storage is pruned only when the sensor dropped
        /// some recipe, and the reported address map replaces any previous one.
        /// </summary>
        public void AssertRecipesAndAddresses(uint sensor, List<Recipe> recipes, SortedDictionary<uint, uint> addresses)
        {
            // Collect any removed storage entries
            if (AssertSensorRecipes(sensor, recipes))
                RemoveUnreferencedRecipes();

            if (!SensorAddressMap.ContainsKey(sensor))
                SensorAddressMap.Add(sensor, addresses);
            else
                SensorAddressMap[sensor] = addresses;

            UpdateListView();
            UpdateSelection();
            UpdateDisplay();
        }

        /// <summary>
        /// Does nothing for a sensor without a recorded address map or recipe list; otherwise
        /// rebuilds the peer addresses from the current recipes and sends the full set.
        /// </summary>
        public void WriteStateToSensor(uint sensor)
        {
            if (!SensorAddressMap.ContainsKey(sensor))
            {
                return;
            }

            if (!SensorRecipeNames.ContainsKey(sensor))
            {
                return;
            }

            List<Recipe> recipes = new List<Recipe>();
            SortedDictionary<uint, uint> addresses
                = new SortedDictionary<uint, uint>();

            // Every handle in the sensor's list must still be stored; DeleteCurrentRecipe removes
            // handles from sensor lists before deleting from storage so this lookup holds.
            foreach (int handle in SensorRecipeNames[sensor])
            {
                Recipe recipe = StoredRecipes[handle];
                recipes.Add(recipe);

                // Update peer address map
                foreach (uint recipe_sensor in SensorsInRecipe(recipe))
                {
                    // No address update for sensor itself
                    if (recipe_sensor == sensor)
                        continue;

                    // A peer shared by several recipes is looked up again for each recipe, and the
                    // last address fetched wins.
                    if (addresses.ContainsKey(recipe_sensor))
                        addresses[recipe_sensor] = Modules.SensorViewer.GetAddress(recipe_sensor);
                    else
                        addresses.Add(recipe_sensor, Modules.SensorViewer.GetAddress(recipe_sensor));
                }
            }

            // The map is rebuilt from scratch, so peers no longer named by any of this sensor's
            // recipes drop out.
            SensorAddressMap[sensor] = addresses;

            // Status checking is switched off while the sensor is written, and back on whichever
            // way the write ends.
            Modules.SensorViewer.StatusCheckingEnabled = false;
            // Commit runs only if setting the state succeeded, because the && stops at the first
            // false.
            bool success
                 = Modules.Server.SetSensorState(Modules.Server.AddressOf(sensor),
                                                 recipes, SensorAddressMap[sensor])
                   && Modules.Server.CommitSensorState(Modules.Server.AddressOf(sensor));
            Modules.SensorViewer.StatusCheckingEnabled = true;

            // A sensor that did not take its recipes is no longer loaded, so the list marks it
            // until it reports them again.
            if (!success)
                SensorRecipeNames.Remove(sensor);
        }

        #endregion

        #region GUI callbacks

        #region Control contents
        /// <summary>
        /// Builds one sensor cell. Empty sectors stay plain, sensors that are not current show
        /// italic orange, and current sensors that lack this recipe's handle show italic red.
        /// </summary>
        private ListViewItem.ListViewSubItem SensorSubItem(ListViewItem parent, Recipe recipe, int index, uint sensor)
        {
            ListViewItem.ListViewSubItem subitem
                = new ListViewItem.ListViewSubItem(parent, Utils.ID2MAC(sensor));

            if (SensorIsNull(sensor))
                return subitem;

            if (!SensorIsCurrent(sensor))
            {
                subitem.Font = ItalicFont;
                subitem.ForeColor = Color.Orange;
                return subitem;
            }

            if (!SensorHasRecipe(sensor, index))
            {
                subitem.Font = ItalicFont;
                subitem.ForeColor = Color.Red;
                return subitem;
            }

            return subitem;
        }
        
        /// <summary>
        /// Protocol values past the end of the list show the last name. For example, protocol_ 7
        /// displays "relay (any tag)".
        /// </summary>
        private string ProtocolName(ushort index)
        {
            if (index >= protocol_names.Count)
                return protocol_names[protocol_names.Count - 1];
            else
                return protocol_names[index];
        }

        /// <summary>
        /// Rebuilds every row from StoredRecipes in handle order; the sorter then orders the rows
        /// if a sort column was chosen.
        /// </summary>
        private void UpdateListView()
        {
            recipes.Items.Clear();

            foreach (KeyValuePair<int, Recipe> iter in StoredRecipes)
            {
                ulong tag = iter.Value.tag_;
                Endpoint endpoint = iter.Value.endpoint_;
                // The first column reads data, id and protocol. For example, data 5, id 2 and
                // protocol 1 give "5 / 2 tag entry/exit".
                ListViewItem item = new ListViewItem(endpoint.data_.ToString() + " / " + endpoint.id_.ToString() + " " + ProtocolName(endpoint.protocol_));
                // The row's Tag holds the handle, which UpdateSelection reads back to find the
                // recipe.
                item.Tag = iter.Key;
                // Required so the per-cell fonts and colours from SensorSubItem take effect.
                item.UseItemStyleForSubItems = false;

		  // Controller address and port, using the INT2IP fallback text when it applies.
		  item.SubItems.Add(new ListViewItem.ListViewSubItem(item, Utils.INT2IP(endpoint.controller_, "<no IP address>") + ':' + endpoint.port_));
                item.SubItems.Add(new ListViewItem.ListViewSubItem(item, Utils.ID2TAG(tag)));
                item.SubItems.Add(SensorSubItem(item, iter.Value, iter.Key, iter.Value.sector0_.sensor_));
                item.SubItems.Add(SensorSubItem(item, iter.Value, iter.Key, iter.Value.sector1_.sensor_));
                item.SubItems.Add(SensorSubItem(item, iter.Value, iter.Key, iter.Value.sector2_.sensor_));
                recipes.Items.Add(item);

                // Reselects the current recipe's row after the rebuild. Changing Selected can
                // raise SelectedIndexChanged and so rerun recipes_SelectedIndexChanged.
                if (iter.Key == current_recipe_)
                    item.Selected = true;
                else
                    item.Selected = false;
            }
        }
        #endregion

        #region Control enable/disable
        /// <summary>
        /// True when the list has any selected row; MultiSelect is off, so at most one.
        /// </summary>
        private bool RecipeSelected { get { return recipes.SelectedItems.Count > 0; } }
        /// <summary>
        /// Editor boxes are enabled only for a selected, complete, consistent recipe while not
        /// tuning. During tuning the Update and Tune buttons take over as range toggle and Finished
        /// Tuning, and the Delete and Create buttons keep their previous state.
        /// </summary>
        private void UpdateControls()
        {
            IPAddrTextBox.Enabled 
                = RecipeSelected && !TuningInProgress && !InconsistentRecipeSelected && !IncompleteRecipeSelected;
            
            PortNumberTextBox.Enabled
                = RecipeSelected && !TuningInProgress && !InconsistentRecipeSelected && !IncompleteRecipeSelected;
            
            TagIdTextBox.Enabled
                = RecipeSelected && !TuningInProgress && !InconsistentRecipeSelected && !IncompleteRecipeSelected;
            
            DeviceIdTextBox.Enabled
                = RecipeSelected && !TuningInProgress && !InconsistentRecipeSelected && !IncompleteRecipeSelected;
            
            DataTextBox.Enabled
                = RecipeSelected && !TuningInProgress && !InconsistentRecipeSelected && !IncompleteRecipeSelected;
            
            ProtocolCombo.Enabled
                = RecipeSelected && !TuningInProgress && !InconsistentRecipeSelected && !IncompleteRecipeSelected;

            if (TuningInProgress)
            {
                update_recipe_button.Text = RecipeViewer.PersistentRange ? "Hide Ranges" : "Show Ranges";
                edit_recipe_button.Text = "Finished Tuning";

                update_recipe_button.Enabled = true;
                edit_recipe_button.Enabled = true;
            }
            else
            {
                update_recipe_button.Text = "Update Recipe";
                edit_recipe_button.Text = "Tune Recipe";

                delete_recipe_button.Enabled = (current_recipe_ != 0);

                // Update needs a selection and valid fields, plus either a repairable
                // inconsistency or a working copy that differs from storage. Testing
                // current_recipe_ first keeps the lookup and the null working copy from being
                // touched when nothing is selected.
                update_recipe_button.Enabled
                     = (current_recipe_ != 0)
                       && EditorIsValid
                       && ((inconsistent_recipe_selected_ && incon_fixable_)
                           || (StoredRecipes[current_recipe_].Compare(recipe_editor_contents_) != 0));

                // Tuning is offered only with a nonzero tag and no pending edit, because Update
                // being enabled blocks it, and only for a complete, consistent recipe.
                edit_recipe_button.Enabled
                     = (current_recipe_ != 0)
                       && recipe_editor_contents_.tag_ != 0
                       && EditorIsValid
                       && !update_recipe_button.Enabled
                       && !inconsistent_recipe_selected_
                       && !incomplete_recipe_selected_;

                new_recipe_button.Enabled = SensorIsAvailable;
            }
        }
        #endregion

        #region Control enable/disable
        private bool IncompleteRecipeSelected { get => incomplete_recipe_selected_; set => incomplete_recipe_selected_ = value; }
        private bool InconsistentRecipeSelected { get => inconsistent_recipe_selected_; set => inconsistent_recipe_selected_ = value; }
        private bool InconsistentRecipeIsFixable { get => incon_fixable_; set => incon_fixable_ = value; }
        #endregion

        #region Contents does not control 'buttons'
        /// <summary>
        /// All six editor flags must be true before the text can be parsed into the working copy.
        /// </summary>
        private bool EditorIsValid {  get
            {
                return has_valid_address_ && has_valid_port_ && has_valid_device_ && has_valid_data_ && has_valid_tag_ && has_valid_protocol_; }
        }

        /// <summary>
        /// Fills the editor from the working copy, or clears it when there is none. It is skipped
        /// entirely during tuning.
        /// </summary>
        private void UpdateEditorFromContents()
        {
            if (TuningInProgress)
                return;

            updating_editor_from_contents_ = true;

            // Update lists
            if (recipe_editor_contents_ != null)
            {
                Endpoint endpoint = recipe_editor_contents_.endpoint_;

                IPAddrTextBox.Text = Utils.INT2IP(endpoint.controller_, "");
                PortNumberTextBox.Text = endpoint.port_.ToString();
                TagIdTextBox.Text = Utils.ID2TAG(recipe_editor_contents_.tag_);
                DeviceIdTextBox.Text = endpoint.id_.ToString();
                DataTextBox.Text = endpoint.data_.ToString();
                // The protocol value is clamped to the last combo entry; for example, 9 selects
                // index 3.
                ProtocolCombo.SelectedIndex
                    = Math.Min(endpoint.protocol_, protocol_names.Count - 1);
                ProtocolCombo.Text = (string)ProtocolCombo.Items[ProtocolCombo.SelectedIndex];
            }
            else
            {
                Utils.ClearControl(IPAddrTextBox);
                Utils.ClearControl(PortNumberTextBox);
                Utils.ClearControl(TagIdTextBox);
                Utils.ClearControl(DeviceIdTextBox);
                Utils.ClearControl(DataTextBox);
                Utils.ClearControl(ProtocolCombo);
            }

            updating_editor_from_contents_ = false;
        }

        private void UpdateContentsFromEditor()
        {
            // Ignores the TextChanged events raised while UpdateEditorFromContents is filling the
            // boxes.
            if (updating_editor_from_contents_)
                return;

            // Fields are written only when every box is valid, so the UInt16.Parse calls see text
            // the validity helpers accepted; otherwise the working copy keeps its last good
            // values.
            if (EditorIsValid)
            {
                // Edits the working copy itself, not a new instance, so storage changes only when
                // Update Recipe copies it back.
                Recipe recipe = recipe_editor_contents_;
                recipe.endpoint_.controller_ = Utils.IP2INT(IPAddrTextBox.Text);
                recipe.endpoint_.port_ = UInt16.Parse(PortNumberTextBox.Text);
                recipe.endpoint_.id_ = UInt16.Parse(DeviceIdTextBox.Text);
                recipe.endpoint_.data_ = UInt16.Parse(DataTextBox.Text);
                // A combo with no selection reports -1, which is stored as protocol 0.
                recipe.endpoint_.protocol_ = (UInt16)(ProtocolCombo.SelectedIndex > 0 ? ProtocolCombo.SelectedIndex : 0);
                recipe.tag_ = Utils.TAG2ID(TagIdTextBox.Text);
            }

            // Runs on every edit so Update Recipe enables as soon as the working copy differs from
            // storage.
            UpdateControls();
        }
        #endregion

        #region Contents controls validity of 'buttons'
        private void UpdateSelection()
        {
            // Starts from "nothing selected" and only fills the state in if exactly one row
            // carries a handle.
            current_recipe_ = 0;
            recipe_editor_contents_ = null;

            int index = 0;
            if (recipes.SelectedItems.Count == 1)
            {
                ListViewItem item = recipes.SelectedItems[0];
                index = (int)item.Tag;
            }

            incomplete_recipe_selected_ = false;
            inconsistent_recipe_selected_ = false;
            incon_fixable_ = false;

            if (index == 0)
            {
                error_report.OK();
                return;
            }

            Recipe recipe = StoredRecipes[index];
            current_recipe_ = index;
            recipe_editor_contents_ = new Recipe(recipe);
            // Unloaded sensors take priority: an incomplete recipe is not also checked for
            // inconsistency.
            if (RecipeHasUnloadedSensors(index))
            {
                List<string> sensor_names = new List<string>();
                foreach (uint sensor in SensorsInRecipe(recipe))
                    if (!SensorIsCurrent(sensor))
                        sensor_names.Add(Utils.ID2MAC(sensor));

                error_report.ErrorRecipeContainsUnloadedSensor(sensor_names);
                incomplete_recipe_selected_ = true;
            }
            else if (RecipeIsInconsistent(index))
            {
                List<string> present_sensors = new List<string>();
                List<string> absent_sensors = new List<string>();

                inconsistent_recipe_selected_ = true;
                incon_fixable_ = true;
                foreach (uint sensor in SensorsInRecipe(recipe))
                    if (SensorHasRecipe(sensor, index))
                        present_sensors.Add(Utils.ID2MAC(sensor));
                    else
                    {
                        absent_sensors.Add(Utils.ID2MAC(sensor));
                        // Repair would add this recipe to the sensor, so a sensor already holding
                        // MaxSensorRecipes makes the inconsistency unfixable.
                        if (SensorRecipeCount(sensor) >= MaxSensorRecipes)
                            incon_fixable_ = false;
                    }

                error_report.ErrorRecipeStorageIsInconsistent(present_sensors, absent_sensors);
            }
            else
            {
                error_report.OK();
            }
        }
        #endregion

        #region Controls controlled from more than one place
        private void UpdateDisplay()
        {
            UpdateControls();
        }
        #endregion

        /// <summary>
        /// Order matters: UpdateSelection sets the working copy that UpdateEditorFromContents
        /// displays, and UpdateControls then reads the flags both set.
        /// </summary>
        private void recipes_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            UpdateSelection();
            UpdateEditorFromContents();
            UpdateControls();
        }

        private void update_recipe_button_Click(object sender, System.EventArgs e)
        {
            // During tuning this button only toggles the viewer's persistent range display.
            if (TuningInProgress)
            {
                // Limited functionality - just toggling range indication
                RecipeViewer.PersistentRange = !RecipeViewer.PersistentRange;
                UpdateControls();
            }
            else
            {
                // Repair case: only sensors already holding the handle are passed as the before
                // list. For example, if the recipe names A, B and C and only A holds it, B and C
                // gain the handle and are written.
                if (inconsistent_recipe_selected_)
                {
                    List<uint> sensors = new List<uint>();
                    foreach (uint sensor in SensorsInRecipe(recipe_editor_contents_))
                        if (SensorHasRecipe(sensor, current_recipe_))
                            sensors.Add(sensor);

                    SensorsChangedInCurrentRecipe(recipe_editor_contents_, sensors);
                }
                else
                {
                    // Plain edit: the sensor membership is unchanged, so storing the new content
                    // and rewriting each named sensor is enough.
                    StoredRecipes[current_recipe_] = new Recipe(recipe_editor_contents_);
                    foreach (uint sensor in SensorsInRecipe(recipe_editor_contents_))
                        WriteStateToSensor(sensor);
                }

                UpdateListView();
                UpdateDisplay();
            }
        }

        private void edit_recipe_button_Click(object sender, System.EventArgs e)
        {   
            if (TuningInProgress)
            {
                // Tuning ends by clearing the viewer's recipe before committing, so UpdateDisplay
                // below shows the non-tuning buttons.
                RecipeViewer.CurrentRecipe = null;
                CommitCurrentRecipe();
            }
            else
            {
                // Starting tuning clears the old trace and range display before handing the stored
                // recipe to the viewer, which makes TuningInProgress true.
                if (StoredRecipes.ContainsKey(current_recipe_))
                {
                    RecipeViewer.ProtocolTrace.Clear();
                    RecipeViewer.PersistentRange = false;
                    RecipeViewer.CurrentRecipe = StoredRecipes[current_recipe_];
                }
            }

            UpdateDisplay();
        }

        private void new_recipe_button_Click(object sender, System.EventArgs e)
        {
            CreateNewRecipe();
        }

        private void delete_recipe_button_Click(object sender, System.EventArgs e)
        {
            DeleteCurrentRecipe();
        }
        #endregion GUI Callbacks

        #region Control contents change callbacks

        #region IP address
        /// <summary>
        /// The IP box is validated only while a row is selected; otherwise its colour is reset to
        /// white.
        /// </summary>
        private void IPAddrTextBox_TextChanged(object sender, System.EventArgs e)
        {
            if (RecipeSelected)
            {
                Utils.UpdateIPAddressValidity(IPAddrTextBox, ref has_valid_address_);
                UpdateContentsFromEditor();
            }
            else
            {
                IPAddrTextBox.BackColor = System.Drawing.Color.White;
            }
        }
        #endregion

        #region Port number
        /// <summary>
        /// Unlike the IP box, the numeric boxes are validated whether or not a row is selected.
        /// </summary>
        private void PortNumberTextBox_TextChanged(object sender, System.EventArgs e)
        {
            Utils.UpdateUShortValidity(PortNumberTextBox, ref has_valid_port_);
            UpdateContentsFromEditor();
        }
        #endregion

        #region Data
        private void DataTextBox_TextChanged(object sender, System.EventArgs e)
        {
            Utils.UpdateUShortValidity(DataTextBox, ref has_valid_data_);
            UpdateContentsFromEditor();
        }

        private void DeviceIdTextBox_TextChanged(object sender, System.EventArgs e)
        {
            Utils.UpdateUShortValidity(DeviceIdTextBox, ref has_valid_device_);
            UpdateContentsFromEditor();
        }
        #endregion

        #region Tag ID
        private void TagIdTextBox_TextChanged(object sender, System.EventArgs e)
        {
            Utils.UpdateTagValidity(TagIdTextBox, ref has_valid_tag_);
            UpdateContentsFromEditor();
        }
        #endregion

        #region Protocol
        /// <summary>
        /// The protocol combo has no validity flag; UpdateContentsFromEditor reads its
        /// SelectedIndex directly.
        /// </summary>
        private void ProtocolCombo_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            UpdateContentsFromEditor();
        }
        #endregion

        #region Column header click events
        /// <summary>
        /// Clicking the sorted column again flips its direction, and clicking another column sorts
        /// that one ascending.
        /// </summary>
        private void recipes_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
        {
            // Determine whether the column is the same as the last column clicked.
            if (e.Column == sorter.SortColumn)
            {
                // Reverse the current sort direction for this column.
                if (sorter.Order == SortOrder.Ascending)
                {
                    sorter.Order = SortOrder.Descending;
                }
                else
                {
                    sorter.Order = SortOrder.Ascending;
                }
            }
            else
            {
                // Set the column number that is to be sorted; default to ascending.
                sorter.SortColumn = e.Column;
                sorter.Order = SortOrder.Ascending;
            }

            // Perform the sort with these new sort options.
            recipes.Sort();
        }
        #endregion

        #region Table Sorting
        /// <summary>
        /// This class is an implementation of the 'IComparer' interface.
        /// </summary>
        public class ListViewColumnSorter : IComparer
        {
            /// <summary>
            /// Specifies the column to be sorted
            /// </summary>
            private int ColumnToSort;
            /// <summary>
            /// Specifies the order in which to sort (i.e. 'Ascending').
            /// </summary>
            private SortOrder OrderOfSort;
            /// <summary>
            /// Case insensitive comparer object
            /// </summary>
            private CaseInsensitiveComparer ObjectCompare;

            /// <summary>
            /// Class constructor.  Initializes various elements
            /// </summary>
            public ListViewColumnSorter()
            {
                // Initialize the column to '0'
                ColumnToSort = 0;

                // Initialize the sort order to 'none'
                OrderOfSort = SortOrder.None;

                // Initialize the CaseInsensitiveComparer object
                ObjectCompare = new CaseInsensitiveComparer();
            }

            /// <summary>
            /// This method is inherited from the IComparer interface.  It compares thresholds
            /// </summary>
            /// <param name="x">First object to be compared</param>
            /// <param name="y">Second object to be compared</param>
            /// <returns>The result of the comparison. "0" if equal, negative if 'x' is less than 'y' and positive if 'x' is greater than 'y'</returns>
            public int Compare(object x, object y)
            {
                // Compares the two rows by the text of the sort column, ignoring case, so numeric
                // columns sort as text; for example, "10" comes before "9".
                int compareResult;
                ListViewItem listviewX, listviewY;

                // Cast the objects to be compared to ListViewItem objects
                listviewX = (ListViewItem)x;
                listviewY = (ListViewItem)y;

                // Compare the two items
                compareResult = ObjectCompare.Compare(listviewX.SubItems[ColumnToSort].Text, listviewY.SubItems[ColumnToSort].Text);

                // Calculate correct return value based on object comparison
                if (OrderOfSort == SortOrder.Ascending)
                {
                    // Ascending sort is selected, return normal result of compare operation
                    return compareResult;
                }
                else if (OrderOfSort == SortOrder.Descending)
                {
                    // Descending sort is selected, return negative result of compare operation
                    return (-compareResult);
                }
                else
                {
                    // Return '0' to indicate they are equal
                    return 0;
                }
            }

            /// <summary>
            /// Gets or sets the number of the column to which to apply the sorting operation (Defaults to '0').
            /// </summary>
            public int SortColumn
            {
                set
                {
                    ColumnToSort = value;
                }
                get
                {
                    return ColumnToSort;
                }
            }

            /// <summary>
            /// Gets or sets the order of sorting to apply (for example, 'Ascending' or 'Descending').
            /// </summary>
            public SortOrder Order
            {
                set
                {
                    OrderOfSort = value;
                }
                get
                {
                    return OrderOfSort;
                }
            }
        }
        #endregion
        #endregion

        #region Code for designer
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Releases designer components only when disposing is requested and some were created.
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            new_recipe_button = new Button();
            edit_recipe_button = new Button();
            PortNumberTextBox = new TextBox();
            IPAddrTextBox = new TextBox();
            TagIdTextBox = new TextBox();
            DeviceIdTextBox = new TextBox();
            DataTextBox = new TextBox();
            ProtocolCombo = new ComboBox();
            ip_label = new Label();
            device_label = new Label();
            data_label = new Label();
            tag_id_label = new Label();
            protocol_id_label = new Label();
            update_recipe_button = new Button();
            delete_recipe_button = new Button();
            port_label = new Label();
            error_report = new ErrorMessage();
            RecipeViewer = new RecipeViewer();
            recipes = new ThemedListView();
            columnHeader6 = new ColumnHeader();
            columnHeader1 = new ColumnHeader();
            columnHeader2 = new ColumnHeader();
            columnHeader3 = new ColumnHeader();
            columnHeader4 = new ColumnHeader();
            columnHeader5 = new ColumnHeader();
            SuspendLayout();
            // 
            // new_recipe_button
            // 
            new_recipe_button.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            new_recipe_button.Font = new Font("Arial", 19F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            new_recipe_button.Location = new Point(1065, 601);
            new_recipe_button.Name = "new_recipe_button";
            new_recipe_button.Size = new Size(118, 79);
            new_recipe_button.TabIndex = 36;
            new_recipe_button.Text = "Create Recipe";
            new_recipe_button.UseVisualStyleBackColor = true;
            new_recipe_button.Click += new_recipe_button_Click;
            // 
            // edit_recipe_button
            // 
            edit_recipe_button.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            edit_recipe_button.Font = new Font("Arial", 19F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            edit_recipe_button.Location = new Point(847, 601);
            edit_recipe_button.Name = "edit_recipe_button";
            edit_recipe_button.Size = new Size(118, 79);
            edit_recipe_button.TabIndex = 37;
            edit_recipe_button.Text = "Tune Recipe";
            edit_recipe_button.UseVisualStyleBackColor = true;
            edit_recipe_button.Click += edit_recipe_button_Click;
            // 
            // PortNumberTextBox
            // 
            PortNumberTextBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            PortNumberTextBox.Font = new Font("Arial", 19F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            PortNumberTextBox.Location = new Point(193, 648);
            PortNumberTextBox.Name = "PortNumberTextBox";
            PortNumberTextBox.Size = new Size(68, 29);
            PortNumberTextBox.TabIndex = 39;
            PortNumberTextBox.Text = "65535";
            PortNumberTextBox.TextChanged += PortNumberTextBox_TextChanged;
            // 
            // IPAddrTextBox
            // 
            IPAddrTextBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            IPAddrTextBox.Font = new Font("Arial", 19F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            IPAddrTextBox.Location = new Point(193, 601);
            IPAddrTextBox.Name = "IPAddrTextBox";
            IPAddrTextBox.Size = new Size(163, 29);
            IPAddrTextBox.TabIndex = 38;
            IPAddrTextBox.Text = "255.255.255.255";
            IPAddrTextBox.TextChanged += IPAddrTextBox_TextChanged;
            // 
            // TagIdTextBox
            // 
            TagIdTextBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            TagIdTextBox.Font = new Font("Arial", 19F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            TagIdTextBox.Location = new Point(444, 601);
            TagIdTextBox.Name = "TagIdTextBox";
            TagIdTextBox.Size = new Size(237, 29);
            TagIdTextBox.TabIndex = 40;
            TagIdTextBox.Text = "00:11:CE:00:EE:EE:EE:EE";
            TagIdTextBox.TextChanged += TagIdTextBox_TextChanged;
            // 
            // DeviceIdTextBox
            // 
            DeviceIdTextBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            DeviceIdTextBox.Font = new Font("Arial", 19F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            DeviceIdTextBox.Location = new Point(52, 648);
            DeviceIdTextBox.Name = "DeviceIdTextBox";
            DeviceIdTextBox.Size = new Size(68, 29);
            DeviceIdTextBox.TabIndex = 41;
            DeviceIdTextBox.TextChanged += DeviceIdTextBox_TextChanged;
            // 
            // DataTextBox
            // 
            DataTextBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            DataTextBox.Font = new Font("Arial", 19F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            DataTextBox.Location = new Point(52, 601);
            DataTextBox.Name = "DataTextBox";
            DataTextBox.Size = new Size(68, 29);
            DataTextBox.TabIndex = 42;
            DataTextBox.TextChanged += DataTextBox_TextChanged;
            // 
            // ProtocolCombo
            // 
            ProtocolCombo.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            ProtocolCombo.Font = new Font("Arial", 19F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            ProtocolCombo.FormattingEnabled = true;
            ProtocolCombo.Location = new Point(444, 648);
            ProtocolCombo.Name = "ProtocolCombo";
            ProtocolCombo.Size = new Size(237, 32);
            ProtocolCombo.TabIndex = 43;
            ProtocolCombo.SelectedIndexChanged += ProtocolCombo_SelectedIndexChanged;
            // 
            // ip_label
            // 
            ip_label.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            ip_label.AutoSize = true;
            ip_label.Font = new Font("Arial", 19F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            ip_label.Location = new Point(161, 604);
            ip_label.Name = "ip_label";
            ip_label.Size = new Size(26, 24);
            ip_label.TabIndex = 44;
            ip_label.Text = "IP";
            // 
            // device_label
            // 
            device_label.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            device_label.AutoSize = true;
            device_label.Font = new Font("Arial", 19F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            device_label.Location = new Point(6, 651);
            device_label.Name = "device_label";
            device_label.Size = new Size(40, 24);
            device_label.TabIndex = 46;
            device_label.Text = "Id 2";
            // 
            // data_label
            // 
            data_label.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            data_label.AutoSize = true;
            data_label.Font = new Font("Arial", 19F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            data_label.Location = new Point(6, 604);
            data_label.Name = "data_label";
            data_label.Size = new Size(40, 24);
            data_label.TabIndex = 47;
            data_label.Text = "Id 1";
            // 
            // tag_id_label
            // 
            tag_id_label.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            tag_id_label.AutoSize = true;
            tag_id_label.Font = new Font("Arial", 19F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            tag_id_label.Location = new Point(373, 604);
            tag_id_label.Name = "tag_id_label";
            tag_id_label.Size = new Size(65, 24);
            tag_id_label.TabIndex = 48;
            tag_id_label.Text = "Tag ID";
            // 
            // protocol_id_label
            // 
            protocol_id_label.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            protocol_id_label.AutoSize = true;
            protocol_id_label.Font = new Font("Arial", 19F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            protocol_id_label.Location = new Point(379, 651);
            protocol_id_label.Name = "protocol_id_label";
            protocol_id_label.Size = new Size(59, 24);
            protocol_id_label.TabIndex = 49;
            protocol_id_label.Text = "Mode";
            // 
            // update_recipe_button
            // 
            update_recipe_button.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            update_recipe_button.Font = new Font("Arial", 19F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            update_recipe_button.Location = new Point(710, 601);
            update_recipe_button.Name = "update_recipe_button";
            update_recipe_button.Size = new Size(118, 79);
            update_recipe_button.TabIndex = 50;
            update_recipe_button.Text = "Update Recipe";
            update_recipe_button.UseVisualStyleBackColor = true;
            update_recipe_button.Click += update_recipe_button_Click;
            // 
            // delete_recipe_button
            // 
            delete_recipe_button.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            delete_recipe_button.Font = new Font("Arial", 19F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            delete_recipe_button.Location = new Point(1202, 601);
            delete_recipe_button.Name = "delete_recipe_button";
            delete_recipe_button.Size = new Size(118, 79);
            delete_recipe_button.TabIndex = 51;
            delete_recipe_button.Text = "Delete Recipe";
            delete_recipe_button.UseVisualStyleBackColor = true;
            delete_recipe_button.Click += delete_recipe_button_Click;
            // 
            // port_label
            // 
            port_label.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            port_label.AutoSize = true;
            port_label.Font = new Font("Arial", 19F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            port_label.Location = new Point(144, 651);
            port_label.Name = "port_label";
            port_label.Size = new Size(43, 24);
            port_label.TabIndex = 53;
            port_label.Text = "Port";
            // 
            // error_report
            // 
            error_report.BorderStyle = BorderStyle.FixedSingle;
            error_report.Font = new Font("Arial", 19F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            error_report.Location = new Point(385, 158);
            error_report.MaximumSize = new Size(567, 384);
            error_report.MinimumSize = new Size(567, 384);
            error_report.Name = "error_report";
            error_report.Size = new Size(567, 384);
            error_report.TabIndex = 52;
            // 
            // RecipeViewer
            // 
            RecipeViewer.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            RecipeViewer.CurrentRecipe = null;
            RecipeViewer.Location = new Point(0, 0);
            RecipeViewer.Name = "RecipeViewer";
            RecipeViewer.PersistentRange = false;
            RecipeViewer.Size = new Size(1338, 695);
            RecipeViewer.TabIndex = 30;
            // 
            // recipes
            // 
            recipes.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            recipes.BorderStyle = BorderStyle.None;
            recipes.Columns.AddRange(new ColumnHeader[] { columnHeader6, columnHeader1, columnHeader2, columnHeader3, columnHeader4, columnHeader5 });
            recipes.Font = new Font("Arial", 19F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            recipes.FullRowSelect = true;
            recipes.HideSelection = false;
            recipes.Location = new Point(0, 0);
            recipes.Margin = new Padding(2);
            recipes.MultiSelect = false;
            recipes.Name = "recipes";
            recipes.Size = new Size(1336, 585);
            recipes.TabIndex = 29;
            recipes.UseCompatibleStateImageBehavior = false;
            recipes.View = View.Details;
            recipes.SelectedIndexChanged += recipes_SelectedIndexChanged;
            recipes.ColumnClick += recipes_ColumnClick;
            // 
            // columnHeader6
            // 
            columnHeader6.Text = "Recipe";
            columnHeader6.Width = 268;
            // 
            // columnHeader1
            // 
            columnHeader1.Text = "Device";
            columnHeader1.Width = 210;
            // 
            // columnHeader2
            // 
            columnHeader2.Text = "Tag";
            columnHeader2.Width = 260;
            // 
            // columnHeader3
            // 
            columnHeader3.Text = "Sensor 1";
            columnHeader3.Width = 200;
            // 
            // columnHeader4
            // 
            columnHeader4.Text = "Sensor 2";
            columnHeader4.Width = 200;
            // 
            // columnHeader5
            // 
            columnHeader5.Text = "Sensor 3";
            columnHeader5.Width = 200;
            // 
            // RecipeList
            // 
            AutoScaleMode = AutoScaleMode.None;
            BackColor = Color.White;
            Controls.Add(port_label);
            Controls.Add(error_report);
            Controls.Add(update_recipe_button);
            Controls.Add(edit_recipe_button);
            Controls.Add(protocol_id_label);
            Controls.Add(tag_id_label);
            Controls.Add(data_label);
            Controls.Add(device_label);
            Controls.Add(ip_label);
            Controls.Add(ProtocolCombo);
            Controls.Add(DataTextBox);
            Controls.Add(DeviceIdTextBox);
            Controls.Add(TagIdTextBox);
            Controls.Add(PortNumberTextBox);
            Controls.Add(IPAddrTextBox);
            Controls.Add(RecipeViewer);
            Controls.Add(recipes);
            Controls.Add(delete_recipe_button);
            Controls.Add(new_recipe_button);
            Font = new Font("Arial", 19F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            Margin = new Padding(2);
            Name = "RecipeList";
            Size = new Size(1338, 695);
            ResumeLayout(false);
            PerformLayout();
	  }
        #endregion
        #endregion
    }
}
