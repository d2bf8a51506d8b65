namespace track.infrastructure.reporting.Properties {
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Resources;
    using System.Globalization;


    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]                
    [DebuggerNonUserCode()]
    internal class ReportResources 
    {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal ReportResources()
        {
        }

        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("track.infrastructure.reporting.Properties.ReportResources", typeof(ReportResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }
        
        internal static System.Drawing.Bitmap report_logo
        {
            get {
                object obj = ResourceManager.GetObject("report_logo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap employees_details
        {
            get
            {
                object obj = ResourceManager.GetObject("employees_details", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap movements
        {
            get
            {
                object obj = ResourceManager.GetObject("movements", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap r_aberturas_manuais_xl
        {
            get
            {
                object obj = ResourceManager.GetObject("r_aberturas_manuais_xl", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap r_acessos_bilhetes_xl
        {
            get
            {
                object obj = ResourceManager.GetObject("r_acessos_bilhetes_xl", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap r_acessos_departamentos_xl
        {
            get
            {
                object obj = ResourceManager.GetObject("r_acessos_departamentos_xl", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap r_acessos_dependencias_xl
        {
            get
            {
                object obj = ResourceManager.GetObject("r_acessos_dependencias_xl", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap r_acessos_diarios_xl
        {
            get
            {
                object obj = ResourceManager.GetObject("r_acessos_diarios_xl", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap r_acessos_funcionarios_xl
        {
            get
            {
                object obj = ResourceManager.GetObject("r_acessos_funcionarios_xl", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap r_acessos_hora_xl
        {
            get
            {
                object obj = ResourceManager.GetObject("r_acessos_hora_xl", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap r_acessos_terminais_xl
        {
            get
            {
                object obj = ResourceManager.GetObject("r_acessos_terminais_xl", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap r_acessos_utilizadores_parques_xl
        {
            get
            {
                object obj = ResourceManager.GetObject("r_acessos_utilizadores_parques_xl", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap r_acessos_visitantes_parques_xl
        {
            get
            {
                object obj = ResourceManager.GetObject("r_acessos_visitantes_parques_xl", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap r_acessos_visitantes_xl
        {
            get
            {
                object obj = ResourceManager.GetObject("r_acessos_visitantes_xl", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap r_acumulado_bolsa_xl
        {
            get
            {
                object obj = ResourceManager.GetObject("r_acumulado_bolsa_xl", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap r_ativacao_chaves_xl
        {
            get
            {
                object obj = ResourceManager.GetObject("r_ativacao_chaves_xl", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap r_aulas_desporto_xl
        {
            get
            {
                object obj = ResourceManager.GetObject("r_aulas_desporto_xl", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap r_cantina_xl
        {
            get
            {
                object obj = ResourceManager.GetObject("r_cantina_xl", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap r_clientes_salas_xl
        {
            get
            {
                object obj = ResourceManager.GetObject("r_clientes_salas_xl", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap r_comunicacoes_xl
        {
            get
            {
                object obj = ResourceManager.GetObject("r_comunicacoes_xl", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap r_evacuacao_xl
        {
            get
            {
                object obj = ResourceManager.GetObject("r_evacuacao_xl", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap r_impressao_bilhetes_xl
        {
            get
            {
                object obj = ResourceManager.GetObject("r_impressao_bilhetes_xl", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap r_registo_movimentos_xl
        {
            get
            {
                object obj = ResourceManager.GetObject("r_registo_movimentos_xl", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap r_relatorio_utilizadores_xl
        {
            get
            {
                object obj = ResourceManager.GetObject("r_relatorio_utilizadores_xl", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap r_tempos_acessos_xl
        {
            get
            {
                object obj = ResourceManager.GetObject("r_tempos_acessos_xl", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap r_tempos_de_acesso_xl
        {
            get
            {
                object obj = ResourceManager.GetObject("r_tempos_de_acesso_xl", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap r_vendas_visitantes_xl
        {
            get
            {
                object obj = ResourceManager.GetObject("r_vendas_visitantes_xl", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap system_audit
        {
            get
            {
                object obj = ResourceManager.GetObject("system_audit", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
