/*
 * Carries a minimum dim level setting, with its optional enabled flag, curve selection and
 * dim-to-off values, between the view model and two outside forms. One form is a FeatureData
 * object for saving and loading; the other is a set of read and write calls to the device script.
 * GetFeatureData packs each item into a one-row DataTable keyed by item name, and SetFeatureData
 * unpacks such a set after version conversion into a clone of the current data. ReadConfiguration,
 * ReadEnabled, WriteConfiguration and WriteEnabled pass script calls to ExecuteReadWriteFunction
 * with the item name, and HandleFeatureDataReceived copies each returned table into TempData by
 * that same name. Optional items are only packed, read or written when the matching Has flag on
 * the model is set.
 */
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.ViewModel;
using FeatureMinDimLevel1To10V;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using Utility;

internal class MinDimLevelDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
   public MinDimLevelDataHandler(MinDimLevel1To10VViewModel model)
      : base(model, FeatureSet.MinDimLevelOneToTenVolt)
   {
   }

   /// <summary>
   /// Casts the base Model to this feature's data type; the constructor passes a
   /// MinDimLevel1To10VViewModel as that model.
   /// </summary>
   private MinDimLevel1To10VViewModelData Data
   {
      get { return (MinDimLevel1To10VViewModelData)Model; }
   }

   /// <summary>
   /// Holds values arriving from the device in HandleFeatureDataReceived, kept apart from Model.
   /// </summary>
   private MinDimLevel1To10VViewModelData TempData
   {
      get { return (MinDimLevel1To10VViewModelData)TempModel; }
   }

   public bool IsDataValidForSaving()
   {
      return Model.IsValid;
   }

   public FeatureData GetFeatureData(bool allowSaving)
   {
      // Still returned when the data is invalid, then with no items, so callers get an empty item
      // set after the error message.
      FeatureData result = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

      if (!Data.IsValid)
      {
         InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId), null);
         return result;
      }

      if (Model.HasEnabled)
      {
         DataTable enabled = new DataTable(FeatureSet.MinDimLevelOneToTenVolt.Enabled);
         enabled.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.Enabled, typeof(bool));
         enabled.Rows.Add(Model.FeatureEnabled);

         var item = new FeatureItemData { ItemName = FeatureSet.MinDimLevelOneToTenVolt.Enabled, FeatureData = enabled };
         result.ItemData.Add(item.ItemName, item);
      }

      // The min dim level item is added whatever the Has flags are, so saved data always contains
      // it, and CheckRequiredItems insists on it when loading.
      DataTable minDimLevel = new DataTable();
      minDimLevel.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel, typeof(int));
      // Stored as an int column; SetFeatureData unboxes it with an (int) cast, so the column type
      // must stay int on both sides.
      minDimLevel.Rows.Add(Data.LightLevel.Value);

      var minDimLevelItem = new FeatureItemData { ItemName = FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel, FeatureData = minDimLevel };
      result.ItemData.Add(minDimLevelItem.ItemName, minDimLevelItem);

      if (Data.HasCurveSelection)
      {
         DataTable curveSelection = new DataTable();
         curveSelection.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.CurveSelection, typeof(byte));
         curveSelection.Rows.Add(Data.CurveSelection.Value);

         var curveSelectionItem = new FeatureItemData { ItemName = FeatureSet.MinDimLevelOneToTenVolt.CurveSelection, FeatureData = curveSelection };
         result.ItemData.Add(curveSelectionItem.ItemName, curveSelectionItem);
      }

      if (Data.HasDimToOff)
      {
         DataTable values = new DataTable(FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues);
         values.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.EnabledDimToOff, typeof(bool));
         // Fade times are saved as the selected display text, not as the byte codes the device
         // uses; SetFeatureData maps the text back to a code through FadeTimeDefaults.
         values.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.FadeOnTime, typeof(string));
         values.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.FadeOffTime, typeof(string));

         string fadeOnTime = Data.GetSelectedFadeOnTime();
         string fadeOffTime = Data.GetSelectedFadeOffTime();

         values.Rows.Add(Data.EnabledDimToOff.Value, fadeOnTime, fadeOffTime);

         var dimToOffItem = new FeatureItemData { ItemName = FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues, FeatureData = values };
         result.ItemData.Add(dimToOffItem.ItemName, dimToOffItem);
      }

      return result;
   }

   public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
   {
      int version = Model.FeatureVersion;
      IFeatureConversion conversion = new MinDimLevelConversion();

      // Loaded data is first converted to this model's feature version; an unsupported version or
      // any exception during conversion reports an error and returns null.
      if (conversion.ConversionPossible(data, version))
      {
         List<string> additionalDataInformation = new List<string>();
         try
         {
            conversion.ConvertData(data, version, additionalDataInformation);
         }
         catch (Exception)
         {
            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_LoadedDataIsNotValid, data.FeatureId), null);
            return null;
         }
      }
      else
      {
         InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_UnsupportedDataVersion, FeatureId, data.FeatureVersion), null);
         return null;
      }

      // Values are loaded into a clone, so Model stays untouched when loading stops early with
      // null.
      var result = (MinDimLevel1To10VViewModelData)Data.Clone();

      if (!CheckRequiredItems(data, result))
      {
         return null;
      }

      FeatureItemData item = data.ItemData[FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel];
      // Reads only the first row of the table, and the cast requires the stored value to be an
      // int.
      result.LightLevel.Value = (int)item.FeatureData.Rows[0][FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel];

      // Saved items for optional parts are skipped when this model lacks that part, so data from a
      // richer model still loads.
      if (data.ItemData.ContainsKey(FeatureSet.MinDimLevelOneToTenVolt.Enabled))
      {
         if (Model.HasEnabled)
         {
            item = data.ItemData[FeatureSet.MinDimLevelOneToTenVolt.Enabled];
            result.FeatureEnabled = (bool)item.FeatureData.Rows[0][FeatureSet.MinDimLevelOneToTenVolt.Enabled];
         }
      }

      if (data.ItemData.ContainsKey(FeatureSet.MinDimLevelOneToTenVolt.CurveSelection))
      {
         if (Data.HasCurveSelection)
         {
            item = data.ItemData[FeatureSet.MinDimLevelOneToTenVolt.CurveSelection];
            result.CurveSelection.Value = (byte)item.FeatureData.Rows[0][FeatureSet.MinDimLevelOneToTenVolt.CurveSelection];
         }
      }

      if (data.ItemData.ContainsKey(FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues))
      {
         if (Data.HasDimToOff)
         {
            Dictionary<byte, string> fadeTimeDefaults = MinDimLevel1To10VViewModelDefaults.FadeTimeDefaults;

            item = data.ItemData[FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues];
            result.EnabledDimToOff.Value = (bool)item.FeatureData.Rows[0][FeatureSet.MinDimLevelOneToTenVolt.EnabledDimToOff];

            // Both sides are lowercased with the invariant culture, so the text match ignores
            // case.
            string fadeOnTimeString = item.FeatureData.Rows[0].Field<string>(FeatureSet.MinDimLevelOneToTenVolt.FadeOnTime).ToLower(CultureInfo.InvariantCulture);
            // If no default entry matches the text, FirstOrDefault yields a default pair, and the
            // fade time becomes key 0.
            result.FadeOnTime.Value = fadeTimeDefaults.FirstOrDefault(x => x.Value.ToLower(CultureInfo.InvariantCulture) == fadeOnTimeString).Key;

            string fadeOffTimeString = item.FeatureData.Rows[0].Field<string>(FeatureSet.MinDimLevelOneToTenVolt.FadeOffTime).ToLower(CultureInfo.InvariantCulture);
            result.FadeOffTime.Value = fadeTimeDefaults.FirstOrDefault(x => x.Value.ToLower(CultureInfo.InvariantCulture) == fadeOffTimeString).Key;
         }
      }

      // The result is validated, then returned whatever the outcome of that check.
      result.Validate();

      return result;
   }

   public override void HandleFeatureDataReceived(string featureName)
   {
      // The table for the named item comes from the script; a name matching none of the branches
      // below leaves TempData unchanged.
      DataTable dataTable = Script.GetData(featureName);
      if (featureName == FeatureSet.MinDimLevelOneToTenVolt.Enabled)
      {
         TempData.FeatureEnabled = (bool)dataTable.Rows[0][FeatureSet.MinDimLevelOneToTenVolt.Enabled];
      }
      else if (featureName == FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel)
      {
         TempData.LightLevel.Value = dataTable.Rows[0].Field<int>(FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel);
      }
      else if (featureName == FeatureSet.MinDimLevelOneToTenVolt.CurveSelection)
      {
         TempData.CurveSelection.Value = dataTable.Rows[0].Field<byte>(FeatureSet.MinDimLevelOneToTenVolt.CurveSelection);
      }
      else if (featureName == FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues)
      {
         TempData.EnabledDimToOff.Value = dataTable.Rows[0].Field<bool>(FeatureSet.MinDimLevelOneToTenVolt.EnabledDimToOff);
         // From the device, fade times arrive as byte codes, unlike saved data, which holds text.
         TempData.FadeOnTime.Value = dataTable.Rows[0].Field<byte>(FeatureSet.MinDimLevelOneToTenVolt.FadeOnTime);
         TempData.FadeOffTime.Value = dataTable.Rows[0].Field<byte>(FeatureSet.MinDimLevelOneToTenVolt.FadeOffTime);
      }
   }

   public override void ReadConfiguration()
   {
      if (Data.HasCurveSelection)
      {
         // Script is cast to the interface for each item, so a script lacking that interface
         // throws here; reads are issued as curve selection, then min dim level, then dim-to-off
         // values.
         ExecuteReadWriteFunction(() => ((CurveSelectionFeature)Script).RequestCurveSelectionRead(ReadNode), FeatureSet.MinDimLevelOneToTenVolt.CurveSelection);
      }

      ExecuteReadWriteFunction(() => ((DimLevelFeatureScript)Script).RequestMinDimLevelRead(ReadNode), FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel);

      if (Data.HasDimToOff)
      {
         ExecuteReadWriteFunction(() => ((DimToOffTableFeature)Script).RequestDimToOffRead(ReadNode), FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues);
      }
   }

   /// <summary>
   /// The enabled flag is read apart from the configuration, and only for models that have it.
   /// </summary>
   public override void ReadEnabled()
   {
      if (Model.HasEnabled)
      {
         ExecuteReadWriteFunction(() => ((NewFormatFeature)Script).RequestEnabledRead(ReadNode), FeatureSet.MinDimLevelOneToTenVolt.Enabled);
      }
   }

   public override void WriteConfiguration()
   {
      // Min dim level is written first and always; the optional items follow only when their Has
      // flags are set.
      ExecuteReadWriteFunction(() => ((DimLevelFeatureScript)Script).SetMinDimLevel(Data.LightLevel.Value, WriteNode), FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel);

      if (Data.HasCurveSelection)
      {
         ExecuteReadWriteFunction(() => ((CurveSelectionFeature)Script).QueueCurveSelectionWrite(Data.CurveSelection.Value, WriteNode), FeatureSet.MinDimLevelOneToTenVolt.CurveSelection);
      }

      if (Data.HasDimToOff)
      {
         // Three-byte payload: dim-to-off flag as 1 or 0, fade-on code, fade-off code, the same
         // fields HandleFeatureDataReceived reads back.
         byte[] values = {
                            (byte)(Data.EnabledDimToOff.Value ? 1 : 0),
                            Data.FadeOnTime.Value,
                            Data.FadeOffTime.Value
                        };
         ExecuteReadWriteFunction(() => ((DimToOffTableFeature)Script).QueueDimToOffWrite(values, WriteNode), FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues);
      }
   }

   public override void WriteEnabled()
   {
      if (Data.HasEnabled)
      {
         ExecuteReadWriteFunction(() => ((NewFormatFeature)Script).WriteEnabledState(Model.FeatureEnabled, WriteNode), FeatureSet.MinDimLevelOneToTenVolt.Enabled);
      }
   }

   /// <summary>
   /// Checks that items needed for loading are present: min dim level always, and the dim-to-off
   /// table when the model supports dim-to-off. Each failure reports an error before returning
   /// false.
   /// </summary>
   private bool CheckRequiredItems(FeatureData data, MinDimLevel1To10VViewModelData tempModel)
   {
      if (!data.ItemData.ContainsKey(FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel))
      {
         InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId), null);
         return false;
      }

      if (tempModel.HasDimToOff)
      {
         if (!data.ItemData.ContainsKey(FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues))
         {
            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId), null);
            return false;
         }

         FeatureItemData item = data.ItemData[FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues];
         // Reads the first row of the dim-to-off table, so that table must hold at least one row.
         if (item.FeatureData.Rows[0].Field<bool>(FeatureSet.MinDimLevelOneToTenVolt.EnabledDimToOff))
         {
            if (!data.ItemData.ContainsKey(FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues))
            {
               InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_LoadedDataIsNotValid, FeatureId), null);
               return false;
            }

            return true;
         }

         return true;
      }

      // Not DimToOff, MinDimLevel is ok
      return true;
   }
}
