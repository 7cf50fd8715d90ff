-- MT0708 棚卸集計表: tables that the program reads, and the messages it shows.
DROP TABLE IF EXISTS M_MSG, M_TANTO, M_TENPO, M_BUMON, M_MAKER, T_TANAOROSHI;

-- メッセージ (FncGET_MSG)
CREATE TABLE M_MSG (MSG_NO integer PRIMARY KEY, MSG varchar(80) NOT NULL);
INSERT INTO M_MSG VALUES
 (15, '該当データがありません'),
 (20, '異常が発生しました'),
 (21, 'キャンセルしました'),
 (22, '書き込み禁止です'),
 (23, '書き込み禁止です'),
 (26, 'ＣＳＶ書出し中です'),
 (27, 'ＣＳＶ書出しが終了しました'),
 (29, 'ＰＤＦ書出しが終了しました'),
 (31, 'パスワードが違います'),
 (87, 'マスタ未登録です');

-- 担当者 (PASSWORD 0 = none)
CREATE TABLE M_TANTO (KAISYA integer NOT NULL, CD bigint NOT NULL, NM varchar(40) NOT NULL,
 PASSWORD integer NOT NULL DEFAULT 0, LEVEL integer NOT NULL DEFAULT 0, PRIMARY KEY (KAISYA, CD));

-- 店舗 / 部門 / メーカー
CREATE TABLE M_TENPO (CD integer PRIMARY KEY, NM varchar(40) NOT NULL);
CREATE TABLE M_BUMON (CD integer PRIMARY KEY, NM varchar(40) NOT NULL);
CREATE TABLE M_MAKER (CD integer PRIMARY KEY, NM varchar(40) NOT NULL);

-- 棚卸明細: SURYO1 = 取得 item 31, SURYO2 = item 32; ITAKU 0 買取, 1 委託; dates as yyyyMMdd
CREATE TABLE T_TANAOROSHI (
 TENPO integer NOT NULL, BUMON integer NOT NULL, MAKER integer NOT NULL, SYOHN bigint NOT NULL,
 ITAKU integer NOT NULL DEFAULT 0, SURYO1 numeric(9,2) NOT NULL DEFAULT 0, SURYO2 numeric(9,2) NOT NULL DEFAULT 0,
 GENKA numeric(11,2) NOT NULL DEFAULT 0, BAIKA numeric(11,2) NOT NULL DEFAULT 0,
 DENNO bigint NOT NULL DEFAULT 0, DENDATE integer NOT NULL, NYUKADATE integer NOT NULL,
 TOKUBAI integer NOT NULL DEFAULT 0, IDOTENPO integer NOT NULL DEFAULT 0);
