namespace FenteDex.CleanDatabase.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.8.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        #pragma warning disable IDE0044        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        #pragma warning restore IDE0044        
        
        
        public static Settings Default {
            get {
                return defaultInstance; 
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("[S065_PrintClientSetup];[S009_MediaDeConsumoPorPlaca];[S013_Produtos_Controle" +
            "DeAlteracoes];[S014_ECF_ControleDeAlteracoes];[S015_Empresa_ControleDeAlteracoes" +
            "];[S016_MapaResumo_ControleDeAlteracoes];[S017_Vendas_ControleDeAlteracoes];[S0" +
            "18_T005_ControleDeAlteracoes];[S019_T001_ControleDeAlteracoes];[S020_EstoqueCom" +
            "bustiveis_ControleDeAlteracoes];[S021_EstoqueProdutos_ControleDeAlteracoes];[S02" +
            "2_Fornecedores_ControleDeAlteracoes];[S023_Movimentacao_Sincronizada];[S026_T022" +
            "_CA];[S027_MovimentacaoVendaAutomacao_CA];[S025_T021_CA];[S028_Empresa_CEI];[S03" +
            "1_Vendas_CEI];[S030_MR_CEI];[S029_ECF_CEI];[S032_T005_CEI];[S033_T001_CEI];[S036" +
            "_T022_CEI];[S035_Produtos_CEI];[S034_Automacao_CEI];[S040_UsersOnLine] ;[S044_Se" +
            "rvicos_Assemblies] ;[S052_T021_CEI];[S054_L004_CEI];[S053_L004_CA];[S055_L005_CA" +
            "];[S056_L005_CEI];[Movimentacoes_CancelamentosNaECF];[T003_LeiturasDiariasDosBic" +
            "os_IF];[T004_AcrescimosDescontosNoSubTotal];[T005_DocumentosEmitidosNoECF];[T007" +
            "_DuplicataDeVendaMercantil];[T008_Nfe_Solicitacoes];[T009_Nfe_Retornos];[NotasFi" +
            "scais_Itens];[Configurações do PDV - Automação];[Boletim de Caixa - Bloqueados];" +
            "[Boletim de Caixa - Configuracao Resumo];[T011_ImagemDosMeiosDePagtoUtilizados];" +
            "[T012_ImagemDosMeiosDeTrocoUtilizados];[ListaRecebimentos_FormasPagto_Itens];[Ma" +
            "pa Resumo];[Pagamentos Créditos];[T002_BufferDaTelaPDV];[L001_SangriaSuprimento_" +
            "MovimentacoesDeCaixa];[L003_CalculosDeValesFretes_Movimentos];[L006_ObservacoesD" +
            "eMovimentosDeCaixasDoPDV];[L007_ObservacoesDeFaturasDeCobranca];[L013_LMC_TermoA" +
            "F];[R004_CtasPagar_IDGestao];[R005_CtasReceber_IDGestao];[R006_Creditos_IDGestao" +
            "];[L015_Inventario_MedidorTanque];[T001_MeiosDePagtoUtilizadosNaECF];[Funcionári" +
            "os - Pagamentos];[Inadimplentes];[L020_ConciliacaoEstoque_Transacoes];[L030_MC_L" +
            "ivroCaixa]")]
        public string Group_1 {
            get {
                return ((string)(this["Group_1"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("[S043_Servicos];[Movimentações em Cheques];[Movimentações em Cartões de Crédito" +
            "];[Movimentações em Cheques - Acumulado];[Movimentações em Créditos];[L033_MC_Es" +
            "tornosDFe];[Movimentações em Vendas];[Movimentações em Vendas - Automação];[R018" +
            "_Credito_IDGestao];[Contas a Pagar];[Contas a Receber];[Controle Bancário];[Desp" +
            "esas];[Entradas Combustíveis];[Entra" +
            "das Produtos];[Faturas];[Lista Depósitos];[Lista Entradas Combustíveis];[Lista E" +
            "ntradas Produtos];[ListaRecebimentos_FormasPagto];[NotasFiscais_Movimentos];[L00" +
            "9_LMC_EstoqueDeAbertura];[L010_LMC_EstoqueDeFechamento];[L011_LMC_VolumeRecebido" +
            "];[L012_LMC_Leituras];[L002_CalculosDeValesFretes_ID];[Boletim de Caixa];[T029_I" +
            "DGestao_Eventos];[T030_IDGestao_FP];[T031_IDGestao_IDMovimento];[CreditosRecebid" +
            "os_CC];[R012_MedicaoTanquePAFECF_Tanque];[L019_ConciliacaoEstoque_Itens];[T040_Ct" +
            "rl_Sdo_Cliente];[Créditos];[Créditos Recebidos];[Códigos da Gestão]")]
        public string Group_2 {
            get {
                return ((string)(this["Group_2"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("[T032_MC_Eventos];[Códigos de Identificação TEF];[Créditos];[Faturas - Ítens];[R" +
            "emessa Factory];[Factory];[Lista Recebimentos];[L022_MC_Tanques];[L021_MC_Leitur" +
            "as];[Saldo Inicial do Caixa Atual];[Movimentações];[NotasFiscais_Clientes];[Reaj" +
            "ustes];[Produtos do Último Cupom];[Remessa Factory];[Saldo dos Tanques];[Saldo e" +
            "m Estoque - Combustíveis];[Saldo Inicial do Caixa Atual];[Saldo em Estoque - Pro" +
            "dutos];[Terceiros];[Terceiros - Abastecimentos];[Terceiros - Estoque];[S007_Audit" +
            "oria];[CreditosRecebidos_ID];[L008_LMC];[T022_ECF_EstoqueAberturaDoDia_Itens];[L0" +
            "16_MedicaoTanquePAFECF];[L017_PerdaCombustivelPAFECF];[T010_NumerosDeNFEmitidas]" +
            ";[T013_NFSaida_Transportadores];[T014_NFSaida_CFReferenciado];[T015_NFSaida_NFRe" +
            "ferenciada];[T018_BoletosEmitidos];[T019_Pontuacao];[T020_Resgate];[R003_C007xT0" +
            "20];[R002_T019xT020];[T021_ECF_EstoqueAberturaDoDia];[T027_EventosNFe];[T016_NFeE" +
            "ntradaCAB];[T017_NFeEntradaITEMS];[T033_NFeDestinadas];[T034_StatusBico];[T035_Co" +
            "ntingenciaOffLine_Ocorrencias];[T006_CupomNominalPorMovimento];[Códigos de Venda" +
            "s];[L018_ConciliacaoEstoque];[C006_BoletoCobranca_Carteiras];[T040_Ctrl_Sdo_Clie" +
            "nte]")]
        public string Group_3 {
            get {
                return ((string)(this["Group_3"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"CREATE PROCEDURE dbo.TEMP_DeleteTableContent
	@table AS VARCHAR(100),
	@recordsnumber AS VARCHAR(10) = ''
AS
BEGIN
	DECLARE @sql AS NVARCHAR(MAX);

	IF (@recordsnumber > 0)
		BEGIN
			SET @sql = 'DELETE TOP(' + @recordsnumber + ') FROM ' + @table;
		END;
	ELSE
		BEGIN
			SET @sql = 'DELETE FROM ' + @table;
		END;

	EXEC sp_executesql @sql;

	RETURN @@ROWCOUNT;
END")]
        public string CREATE_SP {
            get {
                return ((string)(this["CREATE_SP"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"IF EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID (N'TEMP_DeleteTableContent') AND type IN (N'P', N'PC'))
	DROP PROCEDURE TEMP_DeleteTableContent;")]
        public string DROP_SP {
            get {
                return ((string)(this["DROP_SP"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"DECLARE @sql NVARCHAR(max)  
 
DECLARE curDisableTriggers CURSOR FAST_FORWARD FOR 
	SELECT   
		'DISABLE TRIGGER ' + QUOTENAME(SCHEMA_NAME(t.schema_id)) + '.' + QUOTENAME(tr.name) + ' ON ' + QUOTENAME(SCHEMA_NAME(t.schema_id)) + '.' + QUOTENAME(t.name) + ';' AS Cmd  
	FROM 
		sys.triggers tr  
		INNER JOIN sys.tables t  ON tr.[parent_id] = t.[object_id]  
	WHERE   
		tr.name LIKE '%delete%'
 
OPEN curDisableTriggers  
FETCH NEXT FROM curDisableTriggers INTO @sql  
 
WHILE @@FETCH_STATUS = 0  
    BEGIN 
        EXEC SP_EXECUTESQL @sql  
 
        FETCH NEXT FROM curDisableTriggers INTO @sql  
    END 
 
CLOSE curDisableTriggers  
DEALLOCATE curDisableTriggers ")]
        public string DISABLE_TRIGGERS {
            get {
                return ((string)(this["DISABLE_TRIGGERS"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"DECLARE @sql NVARCHAR(max)

DECLARE curEnableTriggers CURSOR FAST_FORWARD FOR
	SELECT
		'ENABLE TRIGGER ' + QUOTENAME(SCHEMA_NAME(t.schema_id)) + '.' + QUOTENAME(tr.name) + ' ON ' + QUOTENAME(SCHEMA_NAME(t.schema_id)) + '.' + QUOTENAME(t.name) + ';' AS Cmd
	FROM
		sys.triggers tr
		INNER JOIN sys.tables t  ON tr.[parent_id] = t.[object_id]
	WHERE
		tr.name LIKE '%delete%'

OPEN curEnableTriggers
FETCH NEXT FROM curEnableTriggers INTO @sql

WHILE @@FETCH_STATUS = 0
    BEGIN
        EXEC SP_EXECUTESQL @sql

        FETCH NEXT FROM curEnableTriggers INTO @sql
    END

CLOSE curEnableTriggers
DEALLOCATE curEnableTriggers")]
        public string ENABLE_TRIGGERS {
            get {
                return ((string)(this["ENABLE_TRIGGERS"]));
            }
        }
    }
}
