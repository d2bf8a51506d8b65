/*
 * Turns a device model identifier into the web path of its 96x96 PNG image under BaseWebPath.
 * BuildMap builds a static dictionary from model Guid to file name once, when the class is first
 * used, and GetWebPath looks the model up in it. A null, empty or unlisted model gets the path of
 * the default file, GRFF210.png, so the method always returns a path string. Several models share
 * one image file, and nothing writes to the map after it is built.
 */
using System;
using System.Collections.Generic;
using track.domain;

namespace track.application.Helpers
{
    public static class DeviceTypeModelImagePaths
    {
        /// <summary>
        /// Every result of GetWebPath starts with this prefix, and its trailing slash is what
        /// separates the directory from the file name, since the two are joined by plain
        /// concatenation.
        /// </summary>
        public const string BaseWebPath = "/images/png/Devices/96x96/";
        /// <summary>
        /// Serves both as the fallback for missing or unknown models and as the explicit entry for
        /// GRFF210, so changing it changes both at once.
        /// </summary>
        private const string DefaultFileName = "GRFF210.png";

        /// <summary>
        /// Example: null or Guid.Empty gives "/images/png/Devices/96x96/GRFF210.png";
        /// idDevicesTypeModelASC31 gives "/images/png/Devices/96x96/ASC31.png";
        /// idDevicesTypeModelEC16 gives the ASC33.png path as well.
        /// </summary>
        public static string GetWebPath(Guid? idDevicesTypeModel)
        {
            // HasValue is checked first because reading Value on a null Guid? throws
            // InvalidOperationException, and the || short-circuits, so Value is never read for
            // null.
            if (!idDevicesTypeModel.HasValue || idDevicesTypeModel.Value == Guid.Empty)
                return BaseWebPath + DefaultFileName;

            // TryGetValue avoids the KeyNotFoundException that the indexer would throw for a model
            // with no entry.
            if (FileNameByModel.TryGetValue(idDevicesTypeModel.Value, out var fileName))
                return BaseWebPath + fileName;

            // Models with no entry, such as Raspberry, Dahua, Shelly, UniView and SafireSmart,
            // land here and get the default image.
            return BaseWebPath + DefaultFileName;
        }

        /// <summary>
        /// Uses index initializers, which call the dictionary's setter: if two constants hold the
        /// same Guid, the later entry replaces the earlier one instead of throwing as Add would.
        /// File names carry no directory and are appended to BaseWebPath. Several entries reuse
        /// another model's file; for example, NG uses ACAR014.png, QMPP103 uses QMPP102.png and
        /// HikvisionK1T342 uses ASPFFP01.png.
        /// </summary>
        private static Dictionary<Guid, string> BuildMap()
        {
            return new Dictionary<Guid, string>
            {
                [AppIdentifiers.idDevicesTypeModelASFR1200] = "ASFR1200.png",
                [AppIdentifiers.idDevicesTypeModelASFR1500] = "ASFR1500.png",
                [AppIdentifiers.idDevicesTypeModelASRPEH2] = "ASRPEH2.png",
                [AppIdentifiers.idDevicesTypeModelASPFFP01] = "ASPFFP01.png",
                [AppIdentifiers.idDevicesTypeModelASPFFD07] = "ASPFFD07.png",
                [AppIdentifiers.idDevicesTypeModelASFP1022] = "ASFP1022.png",
                [AppIdentifiers.idDevicesTypeModelASMA300] = "ASMA300.png",
                [AppIdentifiers.idDevicesTypeModelASMA500] = "ASMA500.png",
                [AppIdentifiers.idDevicesTypeModelASF09] = "ASF09.png",
                [AppIdentifiers.idDevicesTypeModelASTF1700] = "ASTF1700.png",
                [AppIdentifiers.idDevicesTypeModelAS160] = "AS160.png",
                [AppIdentifiers.idDevicesTypeModelAS260] = "AS260.png",
                [AppIdentifiers.idDevicesTypeModelAS460] = "AS460.png",
                [AppIdentifiers.idDevicesTypeModelASC31] = "ASC31.png",
                [AppIdentifiers.idDevicesTypeModelASC32] = "ASC32.png",
                [AppIdentifiers.idDevicesTypeModelASC33] = "ASC33.png",
                [AppIdentifiers.idDevicesTypeModelEC16] = "ASC33.png",
                [AppIdentifiers.idDevicesTypeModelASMB700] = "ASMB700.png",
                [AppIdentifiers.idDevicesTypeModelASMB800] = "ASMB800.png",
                [AppIdentifiers.idDevicesTypeModelASTRULA06] = "ASTRULA06.png",
                [AppIdentifiers.idDevicesTypeModelASTRULA12] = "ASTRULA12.png",
                [AppIdentifiers.idDevicesTypeModelASTLULA03] = "ASTLULA03.png",
                [AppIdentifiers.idDevicesTypeModelACCR10E] = "ACCR10E.png",
                [AppIdentifiers.idDevicesTypeModelACCR10M] = "ACCR10M.png",
                [AppIdentifiers.idDevicesTypeModelACCR10MW] = "ACCR10MW.png",
                [AppIdentifiers.idDevicesTypeModelAC9500] = "AC9500.png",
                [AppIdentifiers.idDevicesTypeModelAC4500] = "AC4500.png",
                [AppIdentifiers.idDevicesTypeModelACS20R] = "ACS20R.png",
                [AppIdentifiers.idDevicesTypeModelASTDFP05] = "ASTDFP05.png",
                [AppIdentifiers.idDevicesTypeModelGRSC403] = "GRSC403.png",
                [AppIdentifiers.idDevicesTypeModelGRBCFP160] = "GRBCFP160.png",
                [AppIdentifiers.idDevicesTypeModelGRA300] = "GRA300.png",
                [AppIdentifiers.idDevicesTypeModelGRIN01] = "GRIN01.png",
                [AppIdentifiers.idDevicesTypeModelGRF101] = "GRF101.png",
                [AppIdentifiers.idDevicesTypeModelGRFA1] = "GRFA1.png",
                [AppIdentifiers.idDevicesTypeModelGRFF202] = "GRFF202.png",
                [AppIdentifiers.idDevicesTypeModelGRZS922] = "GRZS922.png",
                [AppIdentifiers.idDevicesTypeModelGRS080C] = "GRS080C.png",
                [AppIdentifiers.idDevicesTypeModelGRA300W] = "GRA300W.png",
                [AppIdentifiers.idDevicesTypeModelGRA350] = "GRA350.png",
                [AppIdentifiers.idDevicesTypeModelGRD200] = "GRD200.png",
                [AppIdentifiers.idDevicesTypeModelGRWP01] = "GRWP01.png",
                [AppIdentifiers.idDevicesTypeModelGRBL00] = "GRBL00.png",
                [AppIdentifiers.idDevicesTypeModelGRBLN2] = "GRBLN2.png",
                [AppIdentifiers.idDevicesTypeModelGRBT00] = "GRBT00.png",
                [AppIdentifiers.idDevicesTypeModelGRBTA2] = "GRBTA2.png",
                [AppIdentifiers.idDevicesTypeModelGRBT02] = "GRBT02.png",
                [AppIdentifiers.idDevicesTypeModelGRBTL2] = "GRBTL2.png",
                [AppIdentifiers.idDevicesTypeModelGBBEP0] = "GBBEP0.png",
                [AppIdentifiers.idDevicesTypeModelGBBEW0] = "GBBEW0.png",
                [AppIdentifiers.idDevicesTypeModelGBBEW2] = "GBBEW2.png",
                [AppIdentifiers.idDevicesTypeModelGBBEP2] = "GBBEP2.png",
                [AppIdentifiers.idDevicesTypeModelGBBER2] = "GBBER2.png",
                [AppIdentifiers.idDevicesTypeModelGRXP00] = "GRXP00.png",
                [AppIdentifiers.idDevicesTypeModelGRXP02] = "GRXP02.png",
                [AppIdentifiers.idDevicesTypeModelGRXPS2] = "GRXPS2.png",
                [AppIdentifiers.idDevicesTypeModelGRXPD2] = "GRXPD2.png",
                [AppIdentifiers.idDevicesTypeModelGRFS00] = "GRFS00.png",
                [AppIdentifiers.idDevicesTypeModelGRFS02] = "GRFS02.png",
                [AppIdentifiers.idDevicesTypeModelGRFL00] = "GRFL00.png",
                [AppIdentifiers.idDevicesTypeModelGRBM00] = "GRBM00.png",
                [AppIdentifiers.idDevicesTypeModelGRBMP2] = "GRBMP2.png",
                [AppIdentifiers.idDevicesTypeModelGRAC500] = "GRAC500.png",
                [AppIdentifiers.idDevicesTypeModelGRAC510] = "GRAC510.png",
                [AppIdentifiers.idDevicesTypeModelGRAC200] = "GRAC200.png",
                [AppIdentifiers.idDevicesTypeModelGRAC210] = "GRAC210.png",
                [AppIdentifiers.idDevicesTypeModelGRAC220] = "GRAC220.png",
                [AppIdentifiers.idDevicesTypeModelGRFOH02] = "GRFOH02.png",
                [AppIdentifiers.idDevicesTypeModelACPB02] = "ACPB02.png",
                [AppIdentifiers.idDevicesTypeModelASTLPR01] = "ASTLPR01.png",
                [AppIdentifiers.idDevicesTypeModelASTLPR02] = "ASTLPR02.png",
                [AppIdentifiers.idDevicesTypeModelASTLPR03] = "ASTLPR03.png",
                [AppIdentifiers.idDevicesTypeModelASTPCC01] = "ASTPCC01.png",
                [AppIdentifiers.idDevicesTypeModelASTPCC02] = "ASTPCC02.png",
                [AppIdentifiers.idDevicesTypeModelGRATRBC] = "GRATRBC.png",
                [AppIdentifiers.idDevicesTypeModelACAR014] = "ACAR014.png",
                [AppIdentifiers.idDevicesTypeModelNG] = "ACAR014.png",
                [AppIdentifiers.idDevicesTypeModelT58] = "T58.png",
                [AppIdentifiers.idDevicesTypeModelGRBC200] = "GRBC200.png",
                [AppIdentifiers.idDevicesTypeModelGRF800] = "GRF800.png",
                [AppIdentifiers.idDevicesTypeModelGRFF210] = DefaultFileName,
                [AppIdentifiers.idDevicesTypeModelGRK0100] = "GRK0100.png",
                [AppIdentifiers.idDevicesTypeModelGRBC100] = "GRBC100.png",
                [AppIdentifiers.idDevicesTypeModelGRFT100] = "GRFT100.png",
                [AppIdentifiers.idDevicesTypeModelQMPP102] = "QMPP102.png",
                [AppIdentifiers.idDevicesTypeModelQMPP103] = "QMPP102.png",
                [AppIdentifiers.idDevicesTypeModelPCBoxTV] = "QMPTV1.png",
                [AppIdentifiers.idDevicesTypeModelSpeedFaceRFID] = "ASPFFP02.png",
                [AppIdentifiers.idDevicesTypeModelMobile] = "mobile.png",
                [AppIdentifiers.idDevicesTypeModelGRF220] = "GRF220.png",
                [AppIdentifiers.idDevicesTypeModelASPPFXPRO] = "ASPPFXPRO.png",
                [AppIdentifiers.idDevicesTypeModelEFace10] = "GREF10WE.png",
                [AppIdentifiers.idDevicesTypeModelTimmyteco] = "ASPPFXPRO.png",
                [AppIdentifiers.idDevicesTypeModelHikvisionK1T342] = "ASPFFP01.png"
            };
        }

        /// <summary>
        /// Static field initializers run in textual order, and this is the only one in the class
        /// because the two strings are constants, so BuildMap has run before any GetWebPath call
        /// reads the map. Typed as IReadOnlyDictionary, the field offers no way to add entries
        /// through it. Nothing writes to the map after construction, so concurrent lookups only
        /// read it.
        /// </summary>
        private static readonly IReadOnlyDictionary<Guid, string> FileNameByModel = BuildMap();
    }
}
