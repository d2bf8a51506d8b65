namespace track.infrastructure.data.Repositories.Sql
{
    /// <summary>
    /// Fragmentos SQL partilhados para mostrar o nome do dispositivo conjugado com a porta/leitor (doorID no movimento + DevicesInbioConfigurations).
    /// </summary>
    public static class DeviceDisplaySql
    {
        /// <summary>
        /// Expressão para coluna apresentada na grelha de movimentos (nome do dispositivo).
        /// Quando existir doorID > 0, setups Inbio enviam porta1/2/3; quando a configuração da porta não existir na BD,
        /// mostra-se o id da porta para distinguir leitores no mesmo equipamento.
        /// </summary>
        public static string DeviceNameWithDoorExpression(string movementTableAlias, string deviceTableAlias = "d", string dicAlias = "dic")
        {
            // A blank or whitespace door name is treated like a missing configuration and falls
            // back to the numeric door id.
            return $@"CASE
                        WHEN ISNULL({movementTableAlias}.doorID, 0) > 0 AND {dicAlias}.doorName IS NOT NULL AND LTRIM(RTRIM({dicAlias}.doorName)) <> N'' THEN CONCAT({deviceTableAlias}.name, N' - ', {dicAlias}.doorName)
                        WHEN ISNULL({movementTableAlias}.doorID, 0) > 0 THEN CONCAT({deviceTableAlias}.name, N' - ', CAST({movementTableAlias}.doorID AS nvarchar(20)))
                        ELSE {deviceTableAlias}.name
                    END";
        }

        /// <summary>
        /// The movement and device aliases must match those used in the outer query. doorNumber is
        /// compared both as a number and as text, so values such as "01" and "1" both match.
        /// </summary>
        public static string DevicesInbioConfigurationsJoin(string movementTableAlias, string deviceTableAlias = "d", string dicAlias = "dic")
        {
            return $@"LEFT JOIN DevicesInbioConfigurations {dicAlias} ON {dicAlias}.deletedAt IS NULL AND {dicAlias}.idDevices = {deviceTableAlias}.idDevices AND (TRY_CAST({dicAlias}.doorNumber AS INT) = {movementTableAlias}.doorID OR {dicAlias}.doorNumber = CAST({movementTableAlias}.doorID AS varchar(30)))";
        }
    }
}
