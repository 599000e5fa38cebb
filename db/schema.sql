-- The database the library's SQL runs against: every table, view and function its statements
-- name. PostgreSQL's dialect; Oracle's own functions (nvl, trunc, add_months, dual) come from
-- orafce.

-- Basic data

create sequence users_empno_seq;
create table users (
    empno varchar primary key default nextval('users_empno_seq'),
    empnm varchar,
    password varchar,
    stpdt timestamp,
    boss varchar,
    stop varchar default 'N',
    cst varchar
);

create sequence employee_empno_seq;
create table employee (
    empno varchar primary key default nextval('employee_empno_seq'),
    empnm varchar,
    boss varchar,
    stadt timestamp,
    stpdt timestamp,
    stop varchar default 'N',
    cst varchar,
    rate_hour numeric
);

create table kind_info (kind_no varchar primary key, kind_name varchar, kind_acct varchar);
create table kind_info_1 (kind_no varchar, kind_1_no varchar primary key, kind_1_name varchar);
create table kind_info_2 (kind_1_no varchar, kind_2_no varchar primary key, kind_2_name varchar);

create table product_c4_m (
    kind_2_no varchar,
    c4_no varchar primary key,
    c4_modle varchar,
    c4_name varchar,
    pur_price numeric,
    msrp_price numeric,
    remark varchar
);

create table product_m (
    p_no varchar primary key,
    p_name varchar,
    p_size varchar,
    p_unit varchar,
    p_price numeric,
    remark varchar,
    kind_no varchar,
    p_stop varchar default 'N',
    s_price numeric,
    price numeric,
    p_gst numeric,
    p_pst numeric,
    c_price numeric,
    ck_status varchar default 'N',
    view_yn varchar
);

create table combo_m (cb_no varchar primary key, p_no varchar, price numeric, remark varchar);
create table combo_d (
    cb_no varchar,
    p_no varchar,
    qty numeric,
    price numeric,
    remark varchar,
    primary key (cb_no, p_no)
);

create table pro_kind_m (kind_no varchar primary key, kind_name varchar, remark varchar);
create table pro_kind_d (
    kind_no varchar,
    pd_no varchar,
    pd_name varchar,
    price numeric,
    p_no varchar,
    primary key (kind_no, pd_no)
);

create table ship_method (ship_no varchar primary key, ship_name varchar);

create table branch (
    branch_no varchar primary key,
    copabbr varchar,
    copnm varchar,
    copaddr varchar,
    coptel varchar,
    copfax varchar,
    copzip varchar,
    stk_area varchar,
    stk_mater varchar,
    cash_code varchar,
    pay_code varchar,
    pri_rate numeric,
    car_code varchar,
    car_total numeric,
    car_gst numeric,
    car_pst numeric,
    ceo varchar,
    city_name varchar,
    tel_no varchar,
    gst_no varchar,
    pst_no varchar,
    cop_year varchar,
    version varchar
);

create table payment_name (
    pay_no varchar primary key,
    pay_name varchar,
    pay_cha varchar,
    p_flag varchar,
    status varchar,
    g_flag varchar,
    stop varchar default 'N'
);

-- Customers, quotes and work orders

create table cst_mast (
    cst_no varchar primary key,
    cst_name varchar,
    cst_abbr varchar,
    cst_addr varchar,
    zip_code varchar,
    tel_no varchar,
    date_time timestamp,
    edit_date timestamp,
    remark varchar,
    iphone varchar,
    cst_company varchar,
    price_code varchar
);

create table cst_quote_m (
    quote_no varchar primary key,
    cst_no varchar,
    remark varchar,
    amount numeric,
    quote_date timestamp,
    approve_date timestamp,
    work_addr varchar,
    sub_total numeric,
    dis_per numeric,
    permit numeric,
    subtotal numeric,
    unit numeric,
    discount numeric,
    c_version numeric,
    confirm_mark varchar
);

create table cst_quote_d (
    quote_no varchar,
    kind_no varchar,
    pd_no varchar,
    qty numeric,
    price numeric,
    amount numeric
);

create table work_m (
    dlv_no varchar primary key,
    cst_no varchar,
    contents varchar,
    tax_mark varchar,
    peter_fee numeric,
    permit_fee numeric,
    service_fee numeric,
    amount numeric,
    tax_fee numeric,
    date_time timestamp,
    work_addr varchar,
    cost_amount numeric,
    sub_total numeric,
    dis_per numeric,
    charge_fee numeric,
    sale_amount numeric,
    confirm_mark varchar default 'N',
    work_date timestamp,
    work_amount numeric,
    work_time numeric,
    invoice_mark varchar default 'N',
    invoice_no varchar,
    pay_flag varchar default 'N',
    pay_amount numeric,
    house_yn varchar,
    vacuumn_fee numeric,
    remark varchar
);

create table work_d (
    dlv_no varchar,
    p_no varchar,
    qty numeric,
    s_price numeric,
    s_amount numeric,
    remark varchar,
    price numeric,
    p_amount numeric,
    primary key (dlv_no, p_no)
);

create table work_t (
    dlv_no varchar,
    empno varchar,
    work_amount numeric,
    remark varchar,
    work_time numeric,
    work_date timestamp,
    work_price numeric,
    from_time timestamp,
    end_time timestamp
);

create table work_c (dlv_no varchar, pay_no varchar, amount numeric, remark varchar);

create table cust_invoice_m (
    invoice_no varchar primary key,
    invoice_date timestamp,
    amount numeric,
    gst numeric,
    pst numeric,
    total numeric,
    cst_no varchar,
    sale_comein numeric,
    balance numeric,
    paid_mark varchar default 'N',
    pay_cash numeric,
    pay_cheque numeric,
    pay_gst numeric
);

create table cust_invoice_d (
    invoice_no varchar,
    order_no varchar,
    amount numeric,
    gst numeric,
    pst numeric,
    total numeric,
    work_addr varchar,
    cost_amount numeric,
    sale_amount numeric
);

create table cst_account_d (
    cst_no varchar,
    pay_date timestamp,
    date_time timestamp,
    account_state varchar,
    amount numeric,
    sheet_no varchar,
    g_tax numeric,
    total numeric,
    payname varchar,
    p_tax numeric,
    p_flag varchar,
    invoice_mark varchar,
    invoice_no varchar,
    remark varchar
);

create table cst_account_s (
    cst_no varchar primary key,
    income numeric,
    return numeric,
    check_out numeric,
    nocheck_out numeric,
    total numeric,
    g_tax numeric,
    dis_fee numeric
);

-- Suppliers and stock

create table vender_m (
    vender_no varchar primary key,
    vender_name varchar,
    remark varchar,
    vend_addr varchar,
    vend_tel varchar,
    vend_pcode varchar,
    create_date timestamp,
    vend_abbr varchar,
    vend_tel1 varchar
);

create table in_stk_m (
    in_no varchar primary key,
    vender_no varchar,
    in_date timestamp,
    pay_date timestamp,
    amount numeric,
    invoice_no varchar,
    remark varchar,
    agio_amount numeric,
    t_gst numeric,
    total numeric,
    t_pst numeric,
    p_flag varchar
);

create table in_stk_d (
    in_no varchar,
    p_no varchar,
    in_qty numeric,
    price numeric,
    amount numeric,
    gst numeric,
    pst numeric,
    tax varchar,
    stkm_price numeric,
    stkm_amount numeric,
    agio_amount numeric,
    remark varchar,
    primary key (in_no, p_no)
);

create table ven_retn_m (
    retn_no varchar primary key,
    ven_no varchar,
    retn_date timestamp,
    in_no varchar,
    invoice_no varchar,
    confirm_mark varchar
);

create table ven_retn_d (
    retn_no varchar,
    p_no varchar,
    qty numeric,
    price numeric,
    gst numeric,
    pst numeric,
    total numeric
);

create table stk_m (p_no varchar primary key, price numeric, qty numeric, amount numeric);

create table stk_h (
    p_no varchar,
    year_month varchar(6),
    price numeric,
    qty numeric,
    amount numeric,
    primary key (p_no, year_month)
);

create table stk_adj (
    p_no varchar,
    a_date timestamp,
    price numeric,
    b_price numeric,
    b_qty numeric,
    b_amount numeric,
    b_gst numeric,
    b_pst numeric,
    in_no varchar,
    diff_amount numeric
);

create table out_stk_m (
    out_no varchar primary key,
    out_date timestamp,
    dlv_no varchar,
    amount numeric,
    remark varchar,
    confirm_mark varchar
);

create table out_stk_d (out_no varchar, p_no varchar, out_qty numeric, price numeric, amount numeric);

create table trans_m (
    tra_no varchar primary key,
    p_no varchar,
    p_qty numeric,
    p_price numeric,
    p_amount numeric,
    pt_no varchar,
    pt_qty numeric,
    pt_price numeric,
    pt_amount numeric,
    tra_date timestamp,
    remark varchar,
    status varchar
);

create table trans_d (
    tra_no varchar,
    p_no varchar,
    qty numeric,
    price numeric,
    amount numeric,
    remark varchar
);

create table chk_list (p_no varchar);
create table chk_m (chk_no varchar primary key, chk_date timestamp, remark varchar);
create table chk_d (
    chk_no varchar,
    p_no varchar,
    chk_qty numeric,
    stk_qty numeric,
    err_qty numeric,
    reason varchar,
    price numeric,
    err_amount numeric,
    primary key (chk_no, p_no)
);

create table pickup_m (pu_no varchar primary key, pu_date timestamp, cst_no varchar, remark varchar);
create table pickup_d (pu_no varchar, p_no varchar, p_qty numeric);
create table pickup_list (p_no varchar, qty numeric, pick_date timestamp, pick_no varchar);

-- Cards, accounts and payroll

create table bank_card (
    card_no varchar primary key,
    card_name varchar,
    card_balance numeric,
    creditlimit numeric,
    card_kind varchar,
    pay_date varchar
);

create table bank_account_d (
    card_no varchar,
    pay_date timestamp,
    date_time timestamp,
    account_state varchar,
    amount numeric,
    sheet_no varchar,
    pay_no varchar,
    remark varchar
);

create table bank_account_s (
    card_no varchar primary key,
    sys_init numeric,
    trans_amount numeric,
    income numeric,
    check_out numeric,
    total numeric
);

create table bank_account_t (
    card_no varchar primary key,
    sys_init numeric,
    trans_amount numeric,
    income numeric,
    check_out numeric,
    total numeric
);

create table bank_account_h (
    card_no varchar,
    year_month varchar(6),
    last_total numeric,
    curr_income numeric,
    curr_out numeric,
    curr_tra numeric,
    curr_pur numeric,
    curr_total numeric,
    curr_retn numeric,
    primary key (card_no, year_month)
);

create table company_out_m (
    card_no varchar,
    pay_date timestamp,
    date_time timestamp,
    account_state varchar,
    b_gst numeric,
    b_pst numeric,
    amount numeric,
    sheet_no varchar,
    pay_no varchar,
    remark varchar,
    total numeric,
    p_flag varchar
);

create table hg_account_d (
    pay_no varchar,
    pay_date timestamp,
    date_time timestamp,
    account_state varchar,
    amount numeric,
    remark varchar
);

create table payroll_m (
    pay_no varchar primary key,
    pay_date timestamp,
    gross_payroll numeric,
    cpp_emp numeric,
    cpp_comp numeric,
    ei_emp numeric,
    ei_comp numeric,
    fed_tax numeric,
    prov_tax numeric,
    curr_pay numeric,
    net_pay numeric,
    remark varchar,
    part_time numeric
);

create table payroll_d (
    pay_no varchar,
    emp_no varchar,
    pay_income numeric,
    fed_tax numeric,
    prov_tax numeric,
    cpp_emp numeric,
    ei_emp numeric,
    net_pay numeric,
    work_hour numeric,
    rate_hour numeric,
    remark varchar,
    primary key (pay_no, emp_no)
);

-- Functions the statements call

-- The next running number of a code: 'C' gives C00001, then C00002, ...
create table water_no (code varchar primary key, last_no integer);
create function sf_water_no(code varchar) returns varchar
    language sql
    as $$
        insert into water_no as w values (code, 1)
            on conflict (code) do update set last_no = w.last_no + 1
            returning w.code || lpad(w.last_no::text, 5, '0')
    $$;

-- One-way hash of a password; LoginOn compares through it.
create function sf_set_password(password varchar) returns varchar
    language sql immutable
    as $$ select encode(sha256(convert_to(password, 'UTF8')), 'hex') $$;

-- Keeps a value for the session and returns it: "where p_view_param.set_id(:x) = :x" sets the
-- parameter of view_account_h, view_gst_h and view_product_sum. Stable, so PostgreSQL checks
-- that condition once, before it reads the view.
create schema p_view_param;
create function p_view_param.set_id(id varchar) returns varchar
    language sql stable
    as $$ select set_config('p_view_param.id', id, false) $$;

-- Views

-- Products in stock; m_qty is what orders still in work (S, I) hold, u_qty what stays usable.
create view view_stkm_avai as
    select p.p_no, p.p_name, p.kind_no, s.price, s.qty as s_qty, s.amount,
        coalesce(w.m_qty, 0) as m_qty, s.qty - coalesce(w.m_qty, 0) as u_qty, p.view_yn
    from product_m p
        join stk_m s on s.p_no = p.p_no
        left join (select d.p_no, sum(d.qty) as m_qty from work_d d join work_m m on m.dlv_no = d.dlv_no
            where m.confirm_mark in ('S', 'I') group by d.p_no) w on w.p_no = p.p_no;

-- The DRAROFEN store keeps its own stock tables in schema telrora.
create schema telrora;
create table telrora.product_m (like product_m including all);
create table telrora.stk_m (like stk_m including all);
create table telrora.work_m (like work_m including all);
create table telrora.work_d (like work_d including all);
create view telrora.view_stkm_avai as
    select p.p_no, p.p_name, p.kind_no, s.price, s.qty as s_qty, s.amount,
        coalesce(w.m_qty, 0) as m_qty, s.qty - coalesce(w.m_qty, 0) as u_qty
    from telrora.product_m p
        join telrora.stk_m s on s.p_no = p.p_no
        left join (select d.p_no, sum(d.qty) as m_qty from telrora.work_d d join telrora.work_m m on m.dlv_no = d.dlv_no
            where m.confirm_mark in ('S', 'I') group by d.p_no) w on w.p_no = p.p_no;

-- Outgoing card entries with their payment category.
create view view_account_d_out as
    select d.pay_date, d.amount, d.pay_no, p.pay_name, p.p_flag
    from bank_account_d d join payment_name p on p.pay_no = d.pay_no
    where d.account_state = 'OUT';

-- Each card's balance at the end of each month of the year set by p_view_param.set_id.
create view view_account_h as
    select h.card_no, c.card_name,
        sum(case substr(h.year_month, 5, 2) when '01' then h.curr_total else 0 end) as v_jan,
        sum(case substr(h.year_month, 5, 2) when '02' then h.curr_total else 0 end) as v_feb,
        sum(case substr(h.year_month, 5, 2) when '03' then h.curr_total else 0 end) as v_mar,
        sum(case substr(h.year_month, 5, 2) when '04' then h.curr_total else 0 end) as v_apr,
        sum(case substr(h.year_month, 5, 2) when '05' then h.curr_total else 0 end) as v_may,
        sum(case substr(h.year_month, 5, 2) when '06' then h.curr_total else 0 end) as v_jun,
        sum(case substr(h.year_month, 5, 2) when '07' then h.curr_total else 0 end) as v_jul,
        sum(case substr(h.year_month, 5, 2) when '08' then h.curr_total else 0 end) as v_aug,
        sum(case substr(h.year_month, 5, 2) when '09' then h.curr_total else 0 end) as v_sep,
        sum(case substr(h.year_month, 5, 2) when '10' then h.curr_total else 0 end) as v_oct,
        sum(case substr(h.year_month, 5, 2) when '11' then h.curr_total else 0 end) as v_nov,
        sum(case substr(h.year_month, 5, 2) when '12' then h.curr_total else 0 end) as v_dec
    from bank_account_h h join bank_card c on c.card_no = h.card_no
    where substr(h.year_month, 1, 4) = current_setting('p_view_param.id', true)
    group by h.card_no, c.card_name;

-- GST paid per payment category in each month of the year set by p_view_param.set_id.
create view view_gst_h as
    select o.pay_no, p.pay_name,
        sum(case to_char(o.pay_date, 'MM') when '01' then o.b_gst else 0 end) as v_jan,
        sum(case to_char(o.pay_date, 'MM') when '02' then o.b_gst else 0 end) as v_feb,
        sum(case to_char(o.pay_date, 'MM') when '03' then o.b_gst else 0 end) as v_mar,
        sum(case to_char(o.pay_date, 'MM') when '04' then o.b_gst else 0 end) as v_apr,
        sum(case to_char(o.pay_date, 'MM') when '05' then o.b_gst else 0 end) as v_may,
        sum(case to_char(o.pay_date, 'MM') when '06' then o.b_gst else 0 end) as v_jun,
        sum(case to_char(o.pay_date, 'MM') when '07' then o.b_gst else 0 end) as v_jul,
        sum(case to_char(o.pay_date, 'MM') when '08' then o.b_gst else 0 end) as v_aug,
        sum(case to_char(o.pay_date, 'MM') when '09' then o.b_gst else 0 end) as v_sep,
        sum(case to_char(o.pay_date, 'MM') when '10' then o.b_gst else 0 end) as v_oct,
        sum(case to_char(o.pay_date, 'MM') when '11' then o.b_gst else 0 end) as v_nov,
        sum(case to_char(o.pay_date, 'MM') when '12' then o.b_gst else 0 end) as v_dec
    from company_out_m o join payment_name p on p.pay_no = o.pay_no
    where to_char(o.pay_date, 'YYYY') = current_setting('p_view_param.id', true)
    group by o.pay_no, p.pay_name;

-- The movement of the product set by p_view_param.set_id in each month of its stock history:
-- received, PST paid on it, issued, returned, converted away and converted into; pur_diff_qty is
-- what was received less what went back.
create view view_product_sum as
    select h.year_month, h.p_no, h.qty as stk_qty,
        coalesce(i.qty, 0) as pur_qty, coalesce(i.pst, 0) as pst_total,
        coalesce(o.qty, 0) as out_qty, coalesce(r.qty, 0) as retn_qty,
        coalesce(t.qty, 0) as trans_qty, coalesce(ti.qty, 0) as trans_in_qty,
        coalesce(i.qty, 0) - coalesce(r.qty, 0) as pur_diff_qty
    from stk_h h
        left join (select to_char(m.in_date, 'YYYYMM') as year_month, d.p_no, sum(d.in_qty) as qty, sum(d.pst) as pst
            from in_stk_m m join in_stk_d d on d.in_no = m.in_no group by 1, 2) i
            on i.year_month = h.year_month and i.p_no = h.p_no
        left join (select to_char(m.out_date, 'YYYYMM') as year_month, d.p_no, sum(d.out_qty) as qty
            from out_stk_m m join out_stk_d d on d.out_no = m.out_no group by 1, 2) o
            on o.year_month = h.year_month and o.p_no = h.p_no
        left join (select to_char(m.retn_date, 'YYYYMM') as year_month, d.p_no, sum(d.qty) as qty
            from ven_retn_m m join ven_retn_d d on d.retn_no = m.retn_no group by 1, 2) r
            on r.year_month = h.year_month and r.p_no = h.p_no
        left join (select to_char(tra_date, 'YYYYMM') as year_month, p_no, sum(p_qty) as qty
            from trans_m group by 1, 2) t
            on t.year_month = h.year_month and t.p_no = h.p_no
        left join (select to_char(tra_date, 'YYYYMM') as year_month, pt_no as p_no, sum(pt_qty) as qty
            from trans_m group by 1, 2) ti
            on ti.year_month = h.year_month and ti.p_no = h.p_no
    where h.p_no = current_setting('p_view_param.id', true);
