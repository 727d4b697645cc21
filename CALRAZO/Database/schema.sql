-- Tables of the site, named as the models' [Table]; columns are the models' stored properties.
-- Safe to run again: tables are created only when missing and the IMC ranges only when empty.

CREATE TABLE IF NOT EXISTS alimentosgrupos (
    id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    iddietasgrupos BIGINT NULL,
    descricao VARCHAR(255) NULL,
    quantidade VARCHAR(255) NULL,
    substituicoes TEXT NULL,
    carboidratos1g DECIMAL(14,4) NULL,
    proteinas1g DECIMAL(14,4) NULL,
    gorduras1g DECIMAL(14,4) NULL,
    kcals1g DECIMAL(14,4) NULL,
    carboidratos DECIMAL(14,4) NULL,
    proteinas DECIMAL(14,4) NULL,
    gorduras DECIMAL(14,4) NULL,
    kcals DECIMAL(14,4) NULL
);

CREATE TABLE IF NOT EXISTS clientes (
    id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    idempresas BIGINT NULL,
    nome VARCHAR(255) NULL,
    sobrenome VARCHAR(255) NULL,
    sexo VARCHAR(255) NULL,
    cpf VARCHAR(255) NULL,
    dtnascimento DATETIME NULL,
    estadocivil VARCHAR(255) NULL,
    email VARCHAR(255) NULL,
    celular VARCHAR(255) NULL,
    endereco VARCHAR(255) NULL,
    numero VARCHAR(255) NULL,
    bairro VARCHAR(255) NULL,
    cidade VARCHAR(255) NULL,
    estado VARCHAR(255) NULL,
    cep VARCHAR(255) NULL
);

CREATE TABLE IF NOT EXISTS clientesagendamentos (
    id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    idclientes BIGINT NULL,
    dtinicial DATETIME NULL,
    dtfinal DATETIME NULL
);

CREATE TABLE IF NOT EXISTS clientesagendamentosprodutosservicos (
    id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    idclientesagendamentos BIGINT NULL,
    idprodutosservicos BIGINT NULL,
    valor DECIMAL(14,4) NULL,
    desconto DECIMAL(14,4) NULL,
    valorfinal DECIMAL(14,4) NULL,
    sessaoinicial TINYINT(1) NULL
);

CREATE TABLE IF NOT EXISTS clientesfinanceiro (
    id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    idclientes BIGINT NULL,
    idmetodospagamento BIGINT NULL,
    dtrecebimento DATETIME NULL,
    valor DECIMAL(14,4) NULL,
    valorfinal DECIMAL(14,4) NULL
);

CREATE TABLE IF NOT EXISTS clienteshistoricos (
    id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    idclientes BIGINT NULL,
    dthistorico DATETIME NULL,
    iddietas BIGINT NULL,
    idtreinos BIGINT NULL,
    biotipo VARCHAR(255) NULL,
    peso DECIMAL(14,4) NULL,
    altura DECIMAL(14,4) NULL,
    pescoco DECIMAL(14,4) NULL,
    cintura DECIMAL(14,4) NULL,
    quadril DECIMAL(14,4) NULL,
    bf DECIMAL(14,4) NULL,
    busto DECIMAL(14,4) NULL,
    abdomemsuperior DECIMAL(14,4) NULL,
    abdomeminferior DECIMAL(14,4) NULL,
    culote DECIMAL(14,4) NULL,
    bracodireito DECIMAL(14,4) NULL,
    bracoesquerdo DECIMAL(14,4) NULL,
    coxadireita DECIMAL(14,4) NULL,
    coxaesquerda DECIMAL(14,4) NULL,
    panturrilhadireita DECIMAL(14,4) NULL,
    panturrilhaesquerda DECIMAL(14,4) NULL,
    txmetabolicabasal DECIMAL(14,4) NULL,
    txmetabolicabasalc DECIMAL(14,4) NULL,
    txmetabolicaexcedente DECIMAL(14,4) NULL,
    get DECIMAL(14,4) NULL,
    imc DECIMAL(14,4) NULL,
    qtdproteinadiaria DECIMAL(14,4) NULL,
    qtdaguadiaria DECIMAL(14,4) NULL,
    motivotratamento TEXT NULL,
    alergias TEXT NULL,
    medicamentosuso TEXT NULL,
    cremesuso TEXT NULL,
    observacao TEXT NULL
);

CREATE TABLE IF NOT EXISTS clientesperguntasrespostas (
    id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    idclientes BIGINT NULL,
    idperguntas BIGINT NULL,
    idrespostas BIGINT NULL,
    observacao TEXT NULL
);

CREATE TABLE IF NOT EXISTS compras (
    id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    idempresas BIGINT NULL,
    idcomprasfornecedores BIGINT NULL,
    dtcompra DATETIME NULL,
    valor DECIMAL(14,4) NULL,
    valorpago DECIMAL(14,4) NULL
);

CREATE TABLE IF NOT EXISTS comprasfornecedores (
    id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    idempresas BIGINT NULL,
    razaosocial VARCHAR(255) NULL
);

CREATE TABLE IF NOT EXISTS comprasitens (
    id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    idcompras BIGINT NULL,
    idcomprasprodutos BIGINT NULL,
    qtd DECIMAL(14,4) NULL,
    valor DECIMAL(14,4) NULL
);

CREATE TABLE IF NOT EXISTS compraspagamentos (
    id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    idcompras BIGINT NULL,
    dtpagamento DATETIME NULL,
    valor DECIMAL(14,4) NULL
);

CREATE TABLE IF NOT EXISTS comprasprodutos (
    id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    idempresas BIGINT NULL,
    descricao VARCHAR(255) NULL
);

CREATE TABLE IF NOT EXISTS dietas (
    id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    idempresas BIGINT NULL,
    descricao VARCHAR(255) NULL
);

CREATE TABLE IF NOT EXISTS dietasgrupos (
    id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    iddietas BIGINT NULL,
    descricao VARCHAR(255) NULL
);

CREATE TABLE IF NOT EXISTS empresas (
    id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    razaosocial VARCHAR(255) NULL,
    pathlogo VARCHAR(255) NULL
);

CREATE TABLE IF NOT EXISTS exerciciosgrupos (
    id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    idtreinosgrupos BIGINT NULL,
    descricao VARCHAR(255) NULL,
    quantidade VARCHAR(255) NULL,
    observacoes TEXT NULL
);

CREATE TABLE IF NOT EXISTS imc (
    id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    valorinicial DECIMAL(14,4) NULL,
    valorfinal DECIMAL(14,4) NULL,
    descricao VARCHAR(255) NULL,
    cor VARCHAR(255) NULL
);

CREATE TABLE IF NOT EXISTS metodospagamento (
    id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    idempresas BIGINT NULL,
    descricao VARCHAR(255) NULL,
    percentualdesconto DECIMAL(14,4) NULL
);

CREATE TABLE IF NOT EXISTS perguntas (
    id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    idempresas BIGINT NULL,
    descricao VARCHAR(255) NULL
);

CREATE TABLE IF NOT EXISTS produtosservicos (
    id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    idempresas BIGINT NULL,
    descricao VARCHAR(255) NULL,
    valor DECIMAL(14,4) NULL,
    contabilizarsessoes TINYINT(1) NULL,
    nrsessoes INT NULL
);

CREATE TABLE IF NOT EXISTS respostas (
    id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    idperguntas BIGINT NULL,
    descricao VARCHAR(255) NULL
);

CREATE TABLE IF NOT EXISTS taco (
    id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    descricao VARCHAR(255) NULL
);

CREATE TABLE IF NOT EXISTS tacoitem (
    id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    idtaco BIGINT NULL,
    descricao VARCHAR(255) NULL,
    valor DECIMAL(14,4) NULL
);

CREATE TABLE IF NOT EXISTS treinos (
    id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    idempresas BIGINT NULL,
    descricao VARCHAR(255) NULL
);

CREATE TABLE IF NOT EXISTS treinosgrupos (
    id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    idtreinos BIGINT NULL,
    descricao VARCHAR(255) NULL
);

CREATE TABLE IF NOT EXISTS usuarios (
    id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    idempresas BIGINT NULL,
    nome VARCHAR(255) NULL,
    usuario VARCHAR(255) NULL,
    senha VARCHAR(255) NULL,
    ativo VARCHAR(255) NULL,
    token VARCHAR(255) NULL
);

-- IMC classification ranges looked up by Imc/Get; cor is a Bootstrap class.
INSERT INTO imc (valorinicial, valorfinal, descricao, cor)
SELECT * FROM (
    SELECT 0 AS valorinicial, 18.4999 AS valorfinal, 'Abaixo do peso' AS descricao, 'text-warning' AS cor
    UNION ALL SELECT 18.5, 24.9999, 'Peso normal', 'text-success'
    UNION ALL SELECT 25, 29.9999, 'Sobrepeso', 'text-warning'
    UNION ALL SELECT 30, 34.9999, 'Obesidade grau I', 'text-danger'
    UNION ALL SELECT 35, 39.9999, 'Obesidade grau II', 'text-danger'
    UNION ALL SELECT 40, 200, 'Obesidade grau III', 'text-danger'
) AS faixas
WHERE NOT EXISTS (SELECT 1 FROM imc);
